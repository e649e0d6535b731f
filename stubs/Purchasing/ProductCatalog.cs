// Stand-in for Unity IAP's product catalogue: the products the store sells, read from
// Resources/StoreCatalogue.json (ids and the store's price texts).
using System;

// Filled from the JSON by Resources.Load.
#pragma warning disable 0649

namespace UnityEngine.Purchasing
{
    public class ProductCatalog : ScriptableObject
    {
        [SerializeField]
        private CatalogItem[] _products = new CatalogItem[0];

        public CatalogItem[] Products
        {
            get { return _products; }
        }

        [Serializable]
        public struct CatalogItem
        {
            [SerializeField]
            private string _id;

            [SerializeField]
            private string _localizedPriceString;

            public string Id
            {
                get { return _id; }
            }

            public string LocalizedPriceString
            {
                get { return _localizedPriceString; }
            }
        }
    }
}
