/*
 * Game-specific subscription manager that exposes a typed singleton and reports the client-side
 * subscription switch as off.
 */
using Core.Utils;
using Core.Serialization;
using UnityEngine;
using UnityEngine.Purchasing;
using Core.Numerics;
using Evrario.Market;

public class IdleFishingSubscriptionManager : SubscriptionManager
{
    public static new IdleFishingSubscriptionManager Instance { get { return GetTypedInstance<IdleFishingSubscriptionManager>(); } }
    /// <summary>
    /// Always false, so subscriptions stay disabled on the client.
    /// </summary>
    protected override bool SubscriptionEnabledClientSwitch()
    {
        return false;
    }
}
