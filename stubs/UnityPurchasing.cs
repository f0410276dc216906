/*
 * Stand-in for Unity IAP (UnityEngine.Purchasing): no store can be reached here, so the store is
 * unpaid. It lists the products it was given, with no price from a store ("n/a"), owns nothing,
 * declines every purchase through OnPurchaseFailed, and a restore finds nothing (false).
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, UserCancelled, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public class ProductDefinition
	{
		public string id;
		public ProductType type;
	}

	public class ProductMetadata
	{
		public string localizedPriceString = "n/a";
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata = new ProductMetadata();
		public bool hasReceipt;
	}

	public class ProductCollection
	{
		public readonly List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	// A product's id per store: the same id may stand for several stores.
	public class IDs : Dictionary<string, string>
	{
		public new void Add( string id, string store ) { this[store] = id; }
	}

	public static class GooglePlay { public const string Name = "GooglePlay"; }
	public static class AppleAppStore { public const string Name = "AppleAppStore"; }

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		/// <summary>
		/// storeIDs is ignored here; only the id and type are kept.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.all.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>
		/// OnInitialized is called before Initialize returns, and OnInitializeFailed is never
		/// called. In Unity, Initialize reports back asynchronously.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Debug.Log("[Purchasing stand-in] Initialize: " + builder.products.all.Count + " products, none owned");
			StandInStore store = new StandInStore(listener, builder.products);
			listener.OnInitialized(store, store);
		}

		private class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
		{
			private readonly IStoreListener listener;
			public ProductCollection products { get; private set; }

			public StandInStore(IStoreListener _listener, ProductCollection _products)
			{
				listener = _listener;
				products = _products;
			}

			public void InitiatePurchase(string productId)
			{
				Product product = products.WithID(productId);
				Debug.Log("[Purchasing stand-in] purchase of " + productId + " declined: unpaid");
				listener.OnPurchaseFailed(product, product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

			public void RestoreTransactions(Action<bool> callback)
			{
				Debug.Log("[Purchasing stand-in] restore: nothing to restore");
				callback(false);
			}
		}
	}
}
