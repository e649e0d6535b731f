// Stand-in for Unity IAP's ProductDefinition (UnityEngine.Purchasing): the product's id.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        private readonly string _id;

        internal ProductDefinition(string id)
        {
            _id = id;
        }

        public string id
        {
            get { return _id; }
        }
    }
}
