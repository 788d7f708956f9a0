/*
 * Registers sixteen products with Unity IAP and lets any script buy one by id, answering through
 * two static flags that the caller polls. Awake copies the ids and dollar labels into VarManager
 * for the shop, Start asks the store to initialize, and OnInitialized keeps the controller that
 * BuyProductID needs. BuyProductID clears both flags, then starts a purchase; if the store or the
 * product is not available, it sets only finalCumpara. ProcessPurchase or OnPurchaseFailed ends
 * each purchase that was started.
 */
using UnityEngine;
using UnityEngine.Purchasing;

// In-app purchases (Unity IAP). Persistent: created in the Main scene, kept across scenes.
// Callers do: bolCumpara = true; Purchaser.BuyProductID(id); then poll finalCumpara (answer came) and succesBol (paid).
public class Purchaser : MonoBehaviour, IStoreListener {

	/// <summary>
	/// Static, so a Purchaser made in a later scene sees a store that is already set up;
	/// IsInitialized needs both to be set, which happens only in OnInitialized.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	/// <summary>
	/// succesBol means something only once finalCumpara is true; each BuyProductID resets both.
	/// </summary>
	public static bool finalCumpara, succesBol;

	// VarManager.packInApp[i]: 0-7 coin packs, 8 lives5, 9 lives48hours, 10-12 promo packs, 13 5giftpackage, 14 coins5x, 15 noads
	private static string[] productIds = new string[] {
		"pack1", "pack2", "pack3", "pack4", "pack5", "pack6", "pack7", "pack8",
		"lives5", "lives48hours",
		"promo1", "promo2", "promo3",
		"5giftpackage", "coins5x", "noads"
	};
	/// <summary>
	/// Same order as productIds, and used only for the labels built in Awake; these prices are
	/// never passed to the store.
	/// </summary>
	private static decimal[] productPrices = new decimal[] {
		1.69m, 7.99m, 14.99m, 34.99m, 65.99m, 89.99m, 134.99m, 164.99m,
		1.99m, 5.99m,
		14.99m, 34.99m, 65.99m,
		2.99m, 12.99m, 2.99m
	};

	void Awake () {
		DontDestroyOnLoad (gameObject);

		VarManager.packInApp = new string[productIds.Length];
		VarManager.pricePackInApp = new string[productIds.Length];
		for (int i = 0; i < productIds.Length; i++) {
			VarManager.packInApp [i] = productIds [i];
			// InvariantCulture keeps a dot on every device locale: 1.69m becomes "$1.69", not
			// "$1,69".
			VarManager.pricePackInApp [i] = "$" + productPrices [i].ToString (System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	void Start () {
		if (m_StoreController == null) {
			InitializePurchasing ();
		}
	}

	public void InitializePurchasing () {
		if (IsInitialized ()) {
			return;
		}

		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		for (int i = 0; i < productIds.Length; i++) {
			// noads is the only non-consumable, bought once and kept; each other product can be
			// bought again.
			builder.AddProduct (productIds [i], productIds [i] == "noads" ? ProductType.NonConsumable : ProductType.Consumable);
		}
		UnityPurchasing.Initialize (this, builder);
	}

	private static bool IsInitialized () {
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public static void BuyProductID (string productId) {
		finalCumpara = false;
		succesBol = false;

		if (IsInitialized ()) {
			Product product = m_StoreController.products.WithID (productId);
			if (product != null && product.availableToPurchase) {
				Debug.Log ("Purchaser: buying " + product.definition.id);
				m_StoreController.InitiatePurchase (product);
			} else {
				Debug.Log ("Purchaser: no such product on sale: " + productId);
				// succesBol stays false, so the polling caller reads this as a purchase that did
				// not go through.
				finalCumpara = true;
			}
		} else {
			Debug.Log ("Purchaser: the store is not ready");
			finalCumpara = true;
		}
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions) {
		Debug.Log ("Purchaser: store ready");
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}

	/// <summary>
	/// The controller stays null, so each later BuyProductID ends at once as failed.
	/// </summary>
	public void OnInitializeFailed (InitializationFailureReason error) {
		Debug.Log ("Purchaser: the store did not start: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args) {
		Debug.Log ("Purchaser: paid " + args.purchasedProduct.definition.id);
		succesBol = true;
		finalCumpara = true;
		// Complete tells the store the purchase is finished; handing out the goods is left to the
		// caller that sees succesBol.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason) {
		Debug.Log ("Purchaser: not paid " + product.definition.id + " (" + failureReason + ")");
		succesBol = false;
		finalCumpara = true;
	}
}
