// Stand-in for Unity IAP's ProductMetadata (UnityEngine.Purchasing): the store's price text.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        private readonly string _localizedPriceString;

        internal ProductMetadata(string localizedPriceString)
        {
            _localizedPriceString = localizedPriceString;
        }

        public string localizedPriceString
        {
            get { return _localizedPriceString; }
        }
    }
}
