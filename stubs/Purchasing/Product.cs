// Stand-in for Unity IAP's Product (UnityEngine.Purchasing): a store product with its id and price.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        private readonly ProductDefinition _definition;
        private readonly ProductMetadata _metadata;

        internal Product(string id, string localizedPriceString)
        {
            _definition = new ProductDefinition(id);
            _metadata = new ProductMetadata(localizedPriceString);
        }

        public ProductDefinition definition
        {
            get { return _definition; }
        }

        public ProductMetadata metadata
        {
            get { return _metadata; }
        }
    }
}
