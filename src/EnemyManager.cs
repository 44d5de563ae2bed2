/*
 * Drives the enemy waves from the static stage counter total, which Start sets to 1 before
 * scheduling the first Generate call. Generate maps stages 1 to 11 to MonoBehaviour Invoke
 * schedules, usually cancelling every pending call on this component first, then repeating small
 * spawns and delaying one big spawn. Each spawner recycles objects from its inspector array in
 * round-robin order, places the object right of the screen, activates it and sends it left at 4
 * units per second. Some spawners also retune the enemy from total, and pooled objects keep their
 * last tuning.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {
    public GameObject[] small_enemies;
    public GameObject[] big_enemies;
    public GameObject[] small_jeep;
    public GameObject[] big_jeep;
    public GameObject[] small_tank;
    public GameObject[] big_tank;
    public GameObject[] drones;
    public GameObject[] small_chopper;
    public GameObject[] big_chopper;



    Vector3 start_position;
    /// <summary>
    /// Each index names the next pool slot of its array. A spawner wraps it to 0 on reaching the
    /// array length, before use, so a three-item pool cycles 0, 1, 2, 0.
    /// </summary>
    int small_index;
    int big_index;

    int smalljeep_index;
    int bigjeep_index;

    int smalltank_index;
    int bigtank_index;

    int drone_index;
    int smallchopper_index;
    int bigchopper_index;
    /// <summary>
    /// Stage number read by Generate and by the tuning in the spawners; being public and static, it
    /// is shared by every EnemyManager and can be changed from other classes.
    /// </summary>
    public static int total;
    /// <summary>
    /// Counts GenerateRandom calls; every twentieth call, starting with the first, is a chance for
    /// a big enemy.
    /// </summary>
    int check_point;
    /// <summary>
    /// Gate for big spawns in GenerateRandom: a big enemy appears only while this is true, and
    /// spawning one sets it false, so the next waits until it is set true again.
    /// </summary>
    public static bool is_dead;

    // Use this for initialization
    void Start () {
        total = 1;
        check_point = 0;
        is_dead = true;
        // Generate is found by name here, so renaming the method silently stops the waves.
        Invoke("Generate",3f);
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.T))//condition to summon different events during development
        {
            print("time is " + Time.timeSinceLevelLoad);
            GeneratebigChopper();
        }
    }

    /// <summary>
    /// Replaces the spawn schedule for the current total. Generate never changes total itself.
    /// Values above 11 match no branch and leave the existing schedule running, so stage 11's
    /// random spawns carry on.
    /// </summary>
    public void Generate()
    {
        if (total ==1 )
        {
            //normal planes
            print("total " + total); 
            // Stage 1 cancels nothing: a small plane comes every 4 seconds after 2, and the big
            // plane at 40 seconds, when Generatebig stops the small ones for this stage only.
            Invoke("Generatebig", 40f);
            InvokeRepeating("Generatesmall", 2f, 4f);
        }
        else if (total == 2)
        {
            print("total " + total);     //normal planes
          
            // CancelInvoke with no argument clears every pending Invoke on this component,
            // including the previous stage's big spawn if it has not fired yet.
            CancelInvoke();
            Invoke("Generatebig", 40f);
            InvokeRepeating("Generatesmall", 1f, 2f);
        }
        else if (total == 3)
        {
            //jeeps
            print("total " + total);
           
            CancelInvoke();
            Invoke("Generatebigjeep", 25f);
            InvokeRepeating("Generatesmalljeep", 1f, 2f);
        }
        else if (total == 4)
        {
            //drones
            print("total " + total);
         
            CancelInvoke();
            Invoke("Generatebigjeep", 20f);
            InvokeRepeating("Generatedrone", 1f, 3f);
            InvokeRepeating("Generatesmalljeep", 1f, 2f);
        }
        else if (total == 5)
        {
            //only jeeps
            print("total " + total);
            // No CancelInvoke here, so the drones and small jeeps scheduled by stage 4 keep
            // coming; only another big jeep is added.
            Invoke("Generatebigjeep", 20f);
        }
        else if (total == 6)
        {
            //tanks
            print("total " + total);
           
            CancelInvoke();
            // Small planes join the small tanks. At 20 seconds Generatebigtank cancels only the
            // tank stream, so the planes continue.
            Invoke("Generatebigtank", 20f);
            InvokeRepeating("Generatesmall", 1f, 2.5f);
            InvokeRepeating("Generatesmalltank", 1f, 2f);
        }
        else if (total == 7)
        {
            //tanks
            print("total " + total);
           
            CancelInvoke();
            Invoke("Generatebigtank", 20f);
            InvokeRepeating("Generatesmall", 1f, 2.5f);
            InvokeRepeating("Generatesmalltank", 1f, 2f);
        }
        else if (total == 8)
        {
            //Chopper
            print("total " + total);
           
            CancelInvoke();
            Invoke("GeneratebigChopper", 20f);
            InvokeRepeating("GeneratesmallChopper", 1f, 2f);
        }
        else if (total == 9)
        {
            //Chopper and drone
            print("total " + total);
           
            CancelInvoke();
            Invoke("GeneratebigChopper", 20f);
            InvokeRepeating("Generatedrone", 1f, 3f);
            InvokeRepeating("GeneratesmallChopper", 1f, 2f);
        }
        else if (total == 10)
        {
            //hard mixed
            print("total " + total);
           
            CancelInvoke();
            Invoke("GeneratebigChopper", 20f);
            InvokeRepeating("Generatedrone", 1f, 2.5f);
            InvokeRepeating("Generatesmalltank", 1f, 4f);
        }
        else if (total == 11)
        {
            //random 
            //hard mixed
            print("total " + total);

            CancelInvoke();
            // From here all spawning goes through GenerateRandom every 2.5 seconds, so the
            // big-enemy check on every twentieth call comes about every 50 seconds.
            InvokeRepeating("GenerateRandom", 1f, 2.5f);
        }
    }

    public void GenerateRandom()
    { 
        print("GenerateRandom " + check_point);
        if (check_point % 20 == 0)
        {
            print("check 0");
            // Random.Range with int arguments excludes the upper bound, so ran is 1, 2 or 3,
            // picking a big plane, big tank or big chopper; if is_dead is false the call spawns
            // nothing.
            int ran = Random.Range(1, 4);
            if (ran == 1)
            {
                print("big 1");
                if (is_dead)
                {
                    is_dead = false;
                    print("big 1 true");
                    Generatebig();
                }
            }
            else if (ran == 2)
            {
                print("big 2");
                if (is_dead)
                {
                    is_dead = false;
                    print("big 2 true");
                    Generatebigtank();
                }
            }
            else if (ran == 3)
            {
                print("big 2");
                if (is_dead)
                {
                    is_dead = false;
                    print("big 2 true");
                    GeneratebigChopper();
                }
            }
        }
        else
        {
            // ran runs 1 to 9: 1 and 2 give two small planes, 3 one jeep, 4 one small tank, 5 and
            // 6 two small choppers, 7 to 9 two drones, so drones come up a third of the time.
            // Jeeps and small tanks spawn only while Jeep.is_allow is true.
            int ran = Random.Range(1, 10);
            if (ran == 1)
            {
                print("small 1");
                Generatesmall();
                // The second of the pair comes 1.2 seconds later, so the two are spaced apart
                // rather than spawned together.
                Invoke("Generatesmall", 1.2f);
            }
            else if (ran == 2)
            {
                print("small 2");
                Generatesmall();
                Invoke("Generatesmall", 1.2f);
            }
            else if (ran == 3)
            {
                print("small 3");
                Generatesmalljeep();
            }
            else if (ran == 4)
            {
                print("small 4");
                Generatesmalltank();
            }
            else if (ran == 5)
            {
                print("small 5");
                GeneratesmallChopper();
                Invoke("GeneratesmallChopper", 1.2f);
            }
            else if (ran == 6)
            {
                print("small 6");
                GeneratesmallChopper();
                Invoke("GeneratesmallChopper", 1.2f);
            }
            else if (ran == 7)
            {
                print("small 7");
                Generatedrone();
                Invoke("Generatedrone", 1.2f);
            }
            else if (ran == 8)
            {
                print("small 8");
                Generatedrone();
                Invoke("Generatedrone", 1.2f);
            }
            else if (ran == 9)
            {
                print("small 9");
                Generatedrone();
                Invoke("Generatedrone", 1.2f);
            }
        }
        // Counted even when nothing spawned, which keeps the twenty-call rhythm fixed.
        check_point++;
    }
    

    public void Generatesmall()
    {
        if (small_index >= small_enemies.Length)
        {
            small_index = 0;
        }
        

        // Viewport x 1.5 is half a screen width past the right edge; y is a random height between
        // 20% and 80% of the screen.
        start_position = Camera.main.ViewportToWorldPoint(new Vector3(1.5f, Random.Range(0.2f, 0.8f), 0));
        // Velocity is zeroed before the move and set again after activation, so a recycled plane
        // does not keep its old motion.
        small_enemies[small_index].GetComponent<Rigidbody2D>().velocity = new Vector2(0f,0f);
        small_enemies[small_index].transform.position = new Vector3(start_position.x, start_position.y, 0f);
        small_enemies[small_index].SetActive(true);
        small_enemies[small_index].GetComponent<Rigidbody2D>().velocity = new Vector2(-4f, 0f);

        Enemy enemy = small_enemies[small_index].GetComponent<Enemy>();
        // Total 12 to 29 gives fire speed 14, 31 to 49 gives 16. At exactly 30, and from 50 up,
        // neither branch runs and the pooled enemy keeps whatever it had.
        if (total>11 && total<30) 
        {
            enemy.fire_power = 0.4f;
            enemy.fire_speed = 14f;
        }
        else if (total > 30 && total < 50)
        { 
            enemy.fire_power = 0.4f;
            enemy.fire_speed = 16f;
        }
        small_index++;
    }

  
    public void Generatebig()
    {
        print("big aircraft generated " + total);
        if (total == 1)
        {
            CancelInvoke("Generatesmall");
        }
        if (big_index >= big_enemies.Length)
        {
            big_index = 0;
        }
        // Scanned before the new plane is activated, so it reflects planes already in play,
        // including this slot if it is still active.
        bool is_aircraft_active = false;
        foreach (var air_obj in big_enemies)
        {
            if(air_obj.activeSelf == true)
            {
                is_aircraft_active = true;
            }
        }

        start_position = Camera.main.ViewportToWorldPoint(new Vector3(1.5f, Random.Range(0.2f, 0.8f), 0));
        big_enemies[big_index].GetComponent<Rigidbody2D>().velocity = new Vector2(0f,0f);
        big_enemies[big_index].transform.position = new Vector3(start_position.x, start_position.y, 0f);
        big_enemies[big_index].SetActive(true);
        big_enemies[big_index].GetComponent<Rigidbody2D>().velocity = new Vector2(-4f,0f);

        Enemy enemy = big_enemies[big_index].GetComponent<Enemy>();
        if (total>30 && total<60)
        {
            enemy.fire_power = 0.3f;
            enemy.speed = 1.8f;
            enemy.health = 0.06f;
            enemy.fire_speed = 14f;
        }
        enemy.slider.gameObject.SetActive(true);
        // stop_enemy ends up true only when no big plane was active before this spawn.
        if (is_aircraft_active)
        {
            enemy.stop_enemy = false;
        }
        else
        {
            enemy.stop_enemy = true;
        }
        big_index++;
    }

    public void Generatesmalljeep()
    {
        print("gsj " + Jeep.is_allow);
        // The index advances only when a jeep is actually spawned.
        if (Jeep.is_allow)
        {
            if (smalljeep_index >= small_jeep.Length)
            {
                smalljeep_index = 0;
            }

            small_jeep[smalljeep_index].GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            // Jeeps and tanks use a fixed spawn point from CameraPositions.ViewtoWorld rather than
            // a random height.
            small_jeep[smalljeep_index].transform.position = CameraPositions.ViewtoWorld(1.5f, 0.14f, 10f);
            small_jeep[smalljeep_index].SetActive(true);
            small_jeep[smalljeep_index].GetComponent<Rigidbody2D>().velocity = new Vector2(-4f, 0f);
            small_jeep[smalljeep_index].GetComponent<Jeep>().animator.SetFloat("Speed", 1f);
            smalljeep_index++;
        }
    }

    public void Generatebigjeep()
    {
        print("big jeep generated " + total);
        // Unlike the small jeep, the big jeep does not check Jeep.is_allow.
        if (bigjeep_index >= big_jeep.Length)
        {
            bigjeep_index = 0;
        }
        big_jeep[bigjeep_index].GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        big_jeep[bigjeep_index].transform.position = CameraPositions.ViewtoWorld(1.5f, 0.14f, 10f);
        big_jeep[bigjeep_index].SetActive(true);
        big_jeep[bigjeep_index].GetComponent<Rigidbody2D>().velocity = new Vector2(-4f, 0f);
        
        big_jeep[bigjeep_index].GetComponent<Jeep>().animator.SetFloat("Speed", 1f);
        bigjeep_index++;
    }

    public void Generatesmalltank()
    {
        if (Jeep.is_allow)
        {
            if (smalltank_index >= small_tank.Length)
            {
                smalltank_index = 0;
            }
            small_tank[smalltank_index].GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            small_tank[smalltank_index].transform.position = CameraPositions.ViewtoWorld(1.5f, 0.135f, 10f);
            small_tank[smalltank_index].SetActive(true);
            small_tank[smalltank_index].GetComponent<Rigidbody2D>().velocity = new Vector2(-4f, 0f);
            smalltank_index++;
        }
    }

    public void Generatebigtank()
    {
        print("Generate big tank " + total);
        // Only in stages 6 and 7 does the big tank's arrival stop the repeating small-tank spawns.
        if (total == 6 || total == 7)
        {
            CancelInvoke("Generatesmalltank");
        }
        
        if (bigtank_index >= big_tank.Length)
        {
            bigtank_index = 0;
        }
        big_tank[bigtank_index].GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        big_tank[bigtank_index].transform.position = CameraPositions.ViewtoWorld(1.5f, 0.145f, 10f);
        big_tank[bigtank_index].SetActive(true);
        big_tank[bigtank_index].GetComponent<Rigidbody2D>().velocity = new Vector2(-4f, 0f);
        Tank tank = big_tank[bigtank_index].GetComponent<Tank>();
        tank.slider.gameObject.SetActive(true);
        // Two separate checks with disjoint ranges, 12 to 29 and 31 to 49; at 30, or at 50 and up,
        // the tank keeps its previous values.
        if (total > 11 && total < 30)
        {
            tank.fire_rate = 0.3f;
            tank.health = 0.06f;
            tank.fire_speed = 15f;
        }
        if (total > 30 && total < 50)
        {
            tank.fire_rate = 0.25f;
            tank.health = 0.05f;
            tank.fire_speed = 18f;
        }
        bigtank_index++;
    }

    public void Generatedrone()
    {
        if (drone_index >= drones.Length)
        {
            drone_index = 0;
        }
        

        // Drones use a minimum height of 22% of the screen instead of 20%.
        start_position = Camera.main.ViewportToWorldPoint(new Vector3(1.5f, Random.Range(0.22f, 0.8f), 0));
        drones[drone_index].GetComponent<Rigidbody2D>().velocity = new Vector2(0f,0f);
        drones[drone_index].transform.position = new Vector3(start_position.x, start_position.y, 0f);
        drones[drone_index].SetActive(true);
        drones[drone_index].GetComponent<Rigidbody2D>().velocity = new Vector2(-4f, 0f);
        // fire_power is set on the Drone type, not on this drone, so it changes every drone. The
        // later check wins: total 20 gives 0.5 and total 30 gives 0.4.
        if (total > 12)
        {
            Drone.fire_power = 0.5f;
        }
        if (total > 25)
        {
            Drone.fire_power = 0.4f;
        }
        drone_index++;
    }


    public void GeneratesmallChopper()
    {
        if (smallchopper_index >= small_chopper.Length)
        {
            smallchopper_index = 0;
        }

        start_position = Camera.main.ViewportToWorldPoint(new Vector3(1.5f, Random.Range(0.2f, 0.8f), 0));
        small_chopper[smallchopper_index].GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        small_chopper[smallchopper_index].transform.position = new Vector3(start_position.x, start_position.y, 0f);
        small_chopper[smallchopper_index].SetActive(true);
        small_chopper[smallchopper_index].GetComponent<Rigidbody2D>().velocity = new Vector2(-4f, 0f);

        Enemy enemy = small_chopper[smallchopper_index].GetComponent<Enemy>();
        if (total > 11 && total < 30)
        {
            enemy.fire_power = 0.8f;
            enemy.fire_speed = 14f;
        }
        else if (total > 30 && total < 50)
        {
            enemy.fire_power = 0.6f;
            enemy.fire_speed = 16f;
        }
        smallchopper_index++;
    }

    public void GeneratebigChopper()
    {
        print("big Chopper generated " + total);
        if (bigchopper_index >= big_chopper.Length)
        {
            bigchopper_index = 0;
        }
        // Same scan as Generatebig: taken before activation, so stop_enemy ends up true only when
        // no big chopper was already active.
        bool is_chopper_active = false;
        foreach (var air_obj in big_chopper)
        {
            if (air_obj.activeSelf == true)
            {
                is_chopper_active = true;
            }
        }
        start_position = Camera.main.ViewportToWorldPoint(new Vector3(1.5f, Random.Range(0.2f, 0.8f), 0));
        big_chopper[bigchopper_index].GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        big_chopper[bigchopper_index].transform.position = new Vector3(start_position.x, start_position.y, 0f);
        big_chopper[bigchopper_index].SetActive(true);
        big_chopper[bigchopper_index].GetComponent<Rigidbody2D>().velocity = new Vector2(-4f, 0f);

        Enemy enemy = big_chopper[bigchopper_index].GetComponent<Enemy>();
        // In the later range the chopper gets less health and more speed; other totals keep the
        // previous values.
        if (total > 11 && total < 30)
        {
            enemy.fire_power = 0.4f;
            enemy.speed = 3f;
            enemy.health = 0.04f;
            enemy.fire_speed = 14f;
        }
        else if (total > 30 && total < 50)
        {
            enemy.fire_power = 0.35f;
            enemy.speed = 3.5f;
            enemy.health = 0.03f;
            enemy.fire_speed = 16f;
        }
        enemy.slider.gameObject.SetActive(true);
        if (is_chopper_active)
        {
            enemy.stop_enemy = false;
        }
        else
        {
            enemy.stop_enemy = true;
        }
        bigchopper_index++;
    }
}
