/*
 * Sets up Unity IAP with the catalog items as consumables and reports the outcome through a
 * promise. Init registers the products and starts UnityPurchasing. The store later calls
 * OnInitialized, which keeps the controller and resolves with the same list, or
 * OnInitializeFailed, which rejects. Purchase passes an id to the stored controller, so it needs a
 * successful init first. A completed purchase fires ProcessPurchaseEvent with the product id and
 * is reported as Complete. A failed purchase is only logged as a warning.
 */
using System;
using System.Collections.Generic;
using RSG;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store's side of the coin packs. A purchase the store completes is announced through
/// ProcessPurchaseEvent; coins are granted by its listeners.
/// </summary>
public class IAPSystem : SingletonMonoBehaviour<IAPSystem>, IStoreListener
{
    public delegate void ProcessPurchaseEventHandler(string iapItemID);
    /// <summary>
    /// The empty delegate lets ProcessPurchase raise the event without checking for subscribers.
    /// </summary>
    public static event ProcessPurchaseEventHandler ProcessPurchaseEvent = delegate { };

    public List<CatalogIAPItem> catalogIAPItems;

    private IStoreController storeController;
    private Promise<List<CatalogIAPItem>> initPromise;

    public bool IsInitialized
    {
        // This becomes true only once OnInitialized has stored the controller.
        get { return storeController != null; }
    }

    public Promise<List<CatalogIAPItem>> Init(List<CatalogIAPItem> catalogIAPItems)
    {
        this.catalogIAPItems = catalogIAPItems;
        // Each Init makes a new promise, and the store callbacks settle whichever promise is
        // current when they arrive.
        initPromise = new Promise<List<CatalogIAPItem>>();

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        catalogIAPItems.ForEach(iapItem => builder.AddProduct(iapItem.id, ProductType.Consumable));
        UnityPurchasing.Initialize(this, builder);

        return initPromise;
    }

    public void Purchase(string iapItemID)
    {
        // storeController is null until OnInitialized, so calling this before IsInitialized is
        // true throws.
        storeController.InitiatePurchase(iapItemID);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        initPromise.Resolve(catalogIAPItems);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        initPromise.Reject(new Exception("IAP initialization failed: " + error));
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        ProcessPurchaseEvent(args.purchasedProduct.definition.id);
        // Complete tells Unity IAP the purchase is fully processed, so the store does not keep it
        // pending.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.LogWarning("Purchase of " + product.definition.id + " failed: " + failureReason);
    }
}
