// Stand-in for the Prime31 Google billing plugin. It answers unpaid: billing is supported, the
// inventory holds no purchase and every purchase fails. No store is asked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {

	public class GooglePurchase {
		public string productId { get; set; }
	}

	public class GoogleSkuInfo { }

	public static class GoogleIAB {
		public static void init(string publicKey) {
			GoogleIABManager.later(GoogleIABManager.billingSupported);
		}

		public static void queryInventory(string[] skus) {
			GoogleIABManager.later(() => GoogleIABManager.inventory(new List<GooglePurchase>(), new List<GoogleSkuInfo>()));
		}

		public static void purchaseProduct(string sku) {
			Debug.Log("Billing: " + sku + " not paid");
			GoogleIABManager.later(() => GoogleIABManager.purchaseFailed("not paid: " + sku, 1));
		}
	}

	// Raises the store's answers on a later frame, as the plugin does, from an object that survives scene loads.
	public class GoogleIABManager : MonoBehaviour {
		public static event Action billingSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;

		readonly Queue<Action> answers = new Queue<Action>();

		internal static void later(Action answer) {
			GoogleIABManager manager = GameObject.Find("GoogleIABManager")?.GetComponent<GoogleIABManager>();
			if (manager == null) {
				manager = new GameObject("GoogleIABManager").AddComponent<GoogleIABManager>();
				DontDestroyOnLoad(manager.gameObject);
			}
			manager.answers.Enqueue(answer);
		}

		internal static void billingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void inventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
		internal static void purchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }

		void Update() {
			while (answers.Count > 0) answers.Dequeue()();
		}
	}
}
