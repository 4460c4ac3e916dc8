// Stand-in for UnityEngine.Purchasing, the app store's billing (Unity IAP).
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PurchasingUnavailable, UserCancelled, PaymentDeclined, ProductUnavailable, Unknown }
}
