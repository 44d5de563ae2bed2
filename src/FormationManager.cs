/*
 * Repeats two jet formations every timetoforamtion seconds. startformation picks a random index
 * and enables only that waypoint object in waypoints1; startformation2 enables the same index in
 * waypoints2. Each sets a flag that Update turns into a coroutine, which spawns a wave of jets at
 * the first point of WayPoints or WayPoints2.
 */
using UnityEngine;
using System.Collections;

public class FormationManager : MonoBehaviour {
    public GameObject Jets;
    public GameObject Jets2;
    public GameObject[] waypoints1;
    public GameObject[] waypoints2;
    public int current;
    public float timetoforamtion;

    IEnumerator coroutine1, coroutine2;
    /// <summary>
    /// Set by the timed methods and cleared by Update, so each round starts one coroutine per
    /// formation.
    /// </summary>
    bool lastJet, lastJet2;
    void Start()
    {
        
        // Both start on the same delay, and each reschedules itself.
        Invoke("startformation", timetoforamtion);
        Invoke("startformation2", timetoforamtion);
    }

    void startformation()
    {
        current = Random.Range(0, waypoints1.Length);

        for (int i = 0; i < waypoints1.Length; i++)
        {
            if (i == current)
            {
                waypoints1[i].SetActive(true);
            }
            else
            {
                waypoints1[i].SetActive(false);
            }
        }
        lastJet = true;
        Invoke("startformation", timetoforamtion);
    }
    void startformation2()
    {
        // Reads current from startformation; if waypoints2 is shorter than that index, no item is
        // enabled.
        for (int i = 0; i < waypoints2.Length; i++)
        {
            if (i == current)
            {
                waypoints2[i].SetActive(true);
            }
            else
            {
                waypoints2[i].SetActive(false);
            }
        }
        lastJet2 = true;
        Invoke("startformation2", timetoforamtion);
    }
    

    void Update()
    {
        if (lastJet)
        {
            StartCoroutine(FormationInit());
            lastJet = false;
        }
        if (lastJet2)
        {
            StartCoroutine(FormationInit2());
            lastJet2 = false;
        }
    }

    IEnumerator FormationInit()
    {
        int i = 0;
        yield return new WaitForSeconds(5);

        // i runs 0 to 5, so six jets spawn 0.2 seconds apart, starting five seconds after the
        // round.
        while (i <= 5)
        {
            Instantiate(Jets, WayPoints.points[0].position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            i++;
        }
        Debug.Log("");
    }

    IEnumerator FormationInit2()
    {
        int j = 0;
        yield return new WaitForSeconds(5);

        while (j <= 5)
        {
            Instantiate(Jets2, WayPoints2.points[0].position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
            j++;
        }
        Debug.Log("");
    }
}
