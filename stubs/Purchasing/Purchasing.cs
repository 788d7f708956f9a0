// Stand-in for Unity IAP (namespace UnityEngine.Purchasing); plain, written from the game's Purchaser.
// The store answers unpaid: every purchase fails (OnPurchaseFailed) unless a test sets
// StandardPurchasingModule.approveNextPurchase (stand-in only), which lets exactly the next purchase succeed.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }

	public enum PurchaseProcessingResult { Complete }

	public enum PurchaseFailureReason { PaymentDeclined }

	public enum InitializationFailureReason { }

	public interface IPurchasingModule { }

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		internal ProductDefinition(string id) { this.id = id; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; private set; }
		/// <summary>
		/// Every product is purchasable in this stub; in Unity IAP this depends on what the store
		/// returns for the product.
		/// </summary>
		internal Product(ProductDefinition definition) { this.definition = definition; availableToPurchase = true; }
	}

	public class ProductCollection
	{
		private readonly List<Product> list = new List<Product>();
		internal ProductCollection(IEnumerable<ProductDefinition> definitions)
		{
			foreach (ProductDefinition d in definitions) list.Add(new Product(d));
		}
		public Product WithID(string id) { return list.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		// Stand-in only: set by a test to make the next purchase succeed; cleared by that purchase.
		public static bool approveNextPurchase;

		private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return instance; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		/// <summary>
		/// The modules are ignored and each call makes a new builder; in Unity IAP the builder is
		/// set up from the module it is given.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		/// <summary>
		/// The product type is dropped, so the definition keeps only the id, unlike Unity IAP,
		/// whose ProductDefinition also carries the type.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// The store is always reachable here: the listener is told at once that purchasing is ready.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StoreController controller = new StoreController(listener, new ProductCollection(builder.products));
			listener.OnInitialized(controller, controller);
		}

		private class StoreController : IStoreController, IExtensionProvider
		{
			private readonly IStoreListener listener;
			public ProductCollection products { get; private set; }

			public StoreController(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

			public void InitiatePurchase(Product product)
			{
				Debug.Log("Store: purchase asked " + product.definition.id);
				if (StandardPurchasingModule.approveNextPurchase)
				{
					StandardPurchasingModule.approveNextPurchase = false;
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				}
				else
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}
		}
	}
}
