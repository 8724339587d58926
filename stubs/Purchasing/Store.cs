// Stand-in for the app store behind Unity IAP (UnityEngine.Purchasing; no store here): nothing is paid unless a test sets Pays.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class Store : IStoreController, IExtensionProvider
    {
        public static bool Pays;

        readonly IStoreListener listener;
        readonly List<string> productIds;

        internal Store(IStoreListener listener, List<string> productIds)
        {
            this.listener = listener;
            this.productIds = productIds;
        }

        /// <summary>
        /// Answers the listener before returning; a real store answers later, after its own
        /// purchase dialog.
        /// </summary>
        public void InitiatePurchase(string productId)
        {
            var product = new Product { definition = new ProductDefinition { id = productId } };
            if (!productIds.Contains(productId))
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
            else if (!Pays)
            {
                Debug.Log("Purchase of " + productId + " declined: not paid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
            else
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }
    }
}
