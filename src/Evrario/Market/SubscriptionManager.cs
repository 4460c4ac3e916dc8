using Core.Utils;

namespace Evrario.Market
{
    /// <summary>
    /// Subscriptions are enabled when this client allows them and the server's catalogue offers
    /// the subscription product.
    /// </summary>
    public class SubscriptionManager : MonoSingleton<SubscriptionManager>
    {
        protected override void Init()
        {
        }

        public bool GetSubscriptionEnabled()
        {
            return SubscriptionEnabledClientSwitch() && MonoSingleton<ProductManager>.Instance.GetProduct(Name.SUBSCRIPTION) != null;
        }

        /// <summary>
        /// A game that keeps subscriptions off overrides this to return false.
        /// </summary>
        protected virtual bool SubscriptionEnabledClientSwitch()
        {
            return true;
        }
    }
}
