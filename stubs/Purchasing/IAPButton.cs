// Stand-in for Unity IAP's codeless IAPButton and its store manager (UnityEngine.Purchasing).
// A click asks the store for productId. The store answers a purchase unpaid a frame later
// (onPurchaseFailed); only the host's IAPButtonStoreManager.CompletePurchase pays one
// (onPurchaseComplete).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public class IAPButton : MonoBehaviour
    {
        [Serializable]
        public class OnPurchaseCompletedEvent : UnityEvent<Product>
        {
        }

        [Serializable]
        public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason>
        {
        }

        public string productId;

        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();

        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        private void Start()
        {
            Button button = GetComponent<Button>();
            if (button != null)
                button.onClick.AddListener(PurchaseProduct);
        }

        private void PurchaseProduct()
        {
            IAPButtonStoreManager.Instance.InitiatePurchase(this);
        }

        private void Update()
        {
            if (!IAPButtonStoreManager.Instance.TakeWaiting(this))
                return;

            Product product = IAPButtonStoreManager.Instance.GetProduct(productId);
            if (product == null)
                onPurchaseFailed.Invoke(new Product(productId, string.Empty), PurchaseFailureReason.ProductUnavailable);
            else
                onPurchaseFailed.Invoke(product, PurchaseFailureReason.PaymentDeclined);
        }

        public class IAPButtonStoreManager
        {
            private static IAPButtonStoreManager _instance;

            private readonly Dictionary<string, Product> _products = new Dictionary<string, Product>();
            private readonly List<IAPButton> _waiting = new List<IAPButton>();

            private IAPButtonStoreManager()
            {
                ProductCatalog catalog = Resources.Load<ProductCatalog>("StoreCatalogue");
                if (catalog != null)
                    foreach (ProductCatalog.CatalogItem item in catalog.Products)
                        _products[item.Id] = new Product(item.Id, item.LocalizedPriceString);
            }

            public static IAPButtonStoreManager Instance
            {
                get
                {
                    if (_instance == null)
                        _instance = new IAPButtonStoreManager();
                    return _instance;
                }
            }

            public Product GetProduct(string productID)
            {
                Product product;
                _products.TryGetValue(productID ?? string.Empty, out product);
                return product;
            }

            internal void InitiatePurchase(IAPButton button)
            {
                if (!_waiting.Contains(button))
                    _waiting.Add(button);
            }

            internal bool TakeWaiting(IAPButton button)
            {
                return _waiting.Remove(button);
            }

            /// <summary>
            /// The host's call: the player pays for the waiting purchase of this product. False when
            /// no button waits for it.
            /// </summary>
            public static bool CompletePurchase(string productID)
            {
                List<IAPButton> waiting = Instance._waiting;
                waiting.RemoveAll(button => button == null);
                IAPButton paid = waiting.Find(button => button.productId == productID);
                if (paid == null || Instance.GetProduct(productID) == null)
                    return false;

                waiting.Remove(paid);
                // Unity IAP reports a paid purchase through the store listener's ProcessPurchase
                // before this event fires, and its Product also carries a receipt and transaction
                // id; here the host's call raises the event at once, with a Product that has only
                // its id and price text.
                paid.onPurchaseComplete.Invoke(Instance.GetProduct(productID));
                return true;
            }
        }
    }
}
