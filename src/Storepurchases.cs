using UnityEngine;
using System.Collections.Generic;
using Prime31;
using UnityEngine.SceneManagement;

// attachted to App Manager
//contain all store purchases related functionality
public class Storepurchases : MonoBehaviour {
		
	//ads
	public SimpleGoogleAdmobScript adManager;
	//set default value
	void Awake () {
		if (!PlayerPrefs.HasKey ("no_ads")) {
			PlayerPrefs.SetInt ("no_ads", 0);
		}
	}

	void Start(){

		string publicKey="YOUR_GOOGLE_PLAY_LICENSE_KEY";
		// register for billing events
		GoogleIAB.init( publicKey );
		
		//billing event
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		print ("start");
		Invoke ("loadNext_Level",5f);
	}
	//called when billiing was supported
	void billingSupportedEvent()
	{
		
		Debug.Log( "billingSupportedEvent" );
		string[] skus = { "yellow_ship","cyan_ship","white_ship","orange_ship","green_ship","silver_ship","no_ads" }; 
		GoogleIAB.queryInventory( skus );
		
	}
	
	//called when purchase succeed
	void purchaseSucceededEvent( GooglePurchase purchase )
	{	
		if (purchase.productId == "yellow_ship") {		//unlock yellow ship
			PlayerPrefs.SetInt ("ship_1", 1);
			PlayerPrefs.SetInt ("total_laser", PlayerPrefs.GetInt ("total_laser") + 2);
		}else if (purchase.productId == "cyan_ship") {		//unlock blue ship

			PlayerPrefs.SetInt ("ship_2", 1);
			PlayerPrefs.SetInt ("total_laser", PlayerPrefs.GetInt ("total_laser") + 3);
		}else if (purchase.productId == "silver_ship") {		//unlock silver ship

			PlayerPrefs.SetInt ("ship_3", 1);
			PlayerPrefs.SetInt ("total_missile", PlayerPrefs.GetInt ("total_missile") + 1);
		}else if (purchase.productId == "orange_ship") {		//unlock orange ship

			PlayerPrefs.SetInt ("ship_4", 1);
			PlayerPrefs.SetInt ("total_missile", PlayerPrefs.GetInt ("total_missile") + 2);
		}else if (purchase.productId == "green_ship") {		//unlock green ship

			PlayerPrefs.SetInt ("ship_5", 1);
			PlayerPrefs.SetInt ("total_missile", PlayerPrefs.GetInt ("total_missile") + 3);
		}else if (purchase.productId == "white_ship") {		//unlock white ship

			PlayerPrefs.SetInt ("ship_6", 1);
			PlayerPrefs.SetInt ("total_laser", PlayerPrefs.GetInt ("total_laser") + 4);
			PlayerPrefs.SetInt ("total_missile", PlayerPrefs.GetInt ("total_missile") + 5);
		}

		ShipSelection.is_succeed = true;
		ShipSelection.is_clicked = false;
		if (PlayerPrefs.GetInt ("no_ads") == 0) {
			PlayerPrefs.SetInt ("no_ads", 1);
		}
	}
	//called when we comsume the product ...we can use it in future
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{	

		if( purchase.productId == "green_missiles" ){
		}
	}

	//called when purchase failed
	void purchaseFailedEvent( string error, int response )
	{
		ShipSelection.is_clicked = false;
	}

	//call quierly inventory success event 
	//it returns The list of purchases.
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
	
		foreach( GooglePurchase gp in purchases )
		{
			
			if(gp.productId == "yellow_ship" ){
				PlayerPrefs.SetInt ("ship_1", 1);
			}
			else if(gp.productId == "cyan_ship" ){
				PlayerPrefs.SetInt ("ship_2", 1);
			}
			else if(gp.productId == "silver_ship" ){
				PlayerPrefs.SetInt ("ship_3", 1);
			}
			else if(gp.productId == "orange_ship" ){
				PlayerPrefs.SetInt ("ship_4", 1);
			}
			else if(gp.productId == "green_ship" ){
				PlayerPrefs.SetInt ("ship_5", 1);
			}
			else if(gp.productId == "white_ship" ){
				PlayerPrefs.SetInt ("ship_6", 1);
			}
		}	
	}
	//load level function
	void loadNext_Level(){
		print ("load next");
		SceneManager.LoadScene (1);
	}
}
