/*
 * In-app purchases through Unity IAP. Init registers the products with their store IDs, Purchase
 * starts a purchase and calls its callback once the store processes it, RestorePurchases asks
 * the store for owned products, and GetLocalizedPrice reads the store's price text, empty until
 * the store is ready.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPControl : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// One product to register: id is the name the game uses for it, and googleID and appleID are
	/// its IDs on Google Play and the Apple App Store.
	/// </summary>
	public class ProductRequestInfo
	{
		public ProductType type;
		public string id;
		public string googleID;
		public string appleID;
	}

	private IStoreController storeController = null;
	private IExtensionProvider storeExtensions = null;
	private Action<string> onProcessPurchase = null;
	private Action<bool> onRestore = null;
	private Action<string> onSuccess = null;

	public static ProductRequestInfo CreateProductRequestInfo(ProductType _type, string _id, string _googleID, string _appleID)
	{
		return new ProductRequestInfo { type = _type, id = _id, googleID = _googleID, appleID = _appleID };
	}

	public void Init(List<ProductRequestInfo> _infos, Action<string> _onProcessPurchase, Action<bool> _onRestore)
	{
		onProcessPurchase = _onProcessPurchase;
		onRestore = _onRestore;

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		for (int i = 0; i < _infos.Count; i++)
		{
			// Each product carries its per-store IDs, so the game can use the one id on either
			// store.
			builder.AddProduct(_infos[i].id, _infos[i].type, new IDs { { _infos[i].googleID, GooglePlay.Name }, { _infos[i].appleID, AppleAppStore.Name } });
		}
		// Initialization finishes later, in OnInitialized or OnInitializeFailed; until
		// OnInitialized runs, storeController stays null, so Purchase starts nothing and
		// GetLocalizedPrice returns an empty string.
		UnityPurchasing.Initialize(this, builder);
	}

	public void Purchase(string _id, Action<string> _onSuccess)
	{
		if (storeController == null)
		{
			Debug.Log("IAPControl - store not ready, purchase of " + _id + " not started");
			return;
		}
		// Only one success callback is held, so starting a second purchase before the first is
		// processed replaces the first one's callback.
		onSuccess = _onSuccess;
		storeController.InitiatePurchase(_id);
	}

	public void RestorePurchases()
	{
		if (storeExtensions == null)
		{
			onRestore(false);
			return;
		}
		// Restoring goes through the Apple extension, which hands its result to onRestore.
		storeExtensions.GetExtension<IAppleExtensions>().RestoreTransactions(onRestore);
	}

	public string GetLocalizedPrice(string _id)
	{
		Product product = (storeController == null) ? null : storeController.products.WithID(_id);
		return (product == null) ? string.Empty : product.metadata.localizedPriceString;
	}

	public void OnInitialized(IStoreController _controller, IExtensionProvider _extensions)
	{
		storeController = _controller;
		storeExtensions = _extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason _error)
	{
		Debug.Log("IAPControl - init failed: " + _error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _e)
	{
		string id = _e.purchasedProduct.definition.id;
		// onProcessPurchase runs for every purchase the store processes, and then the pending
		// onSuccess runs; onSuccess is cleared afterwards so it fires only once.
		onProcessPurchase(id);
		if (onSuccess != null)
		{
			onSuccess(id);
			onSuccess = null;
		}
		// Complete tells the store the purchase is finished, so the store does not deliver it
		// again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product _product, PurchaseFailureReason _reason)
	{
		Debug.Log("IAPControl - purchase failed: " + _reason);
		onSuccess = null;
	}
}
