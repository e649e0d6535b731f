// Stand-in for Unity IAP's PurchaseFailureReason (UnityEngine.Purchasing): why the store refused a purchase.
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        PaymentDeclined
    }
}
