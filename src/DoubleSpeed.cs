/*
 * Holds a global speed multiplier made up of the DOUBLE_SPEED boost factor and a separately set
 * limited-offer factor, and raises a speed-changed event whenever either one changes.
 */
using UnityEngine;

public class DoubleSpeed : BaseBoost
{
    private static float s_speed = 1;

    private static float s_limitedOfferSpeed = 1;

    protected override void HandleBoostActivated(BoostScriptable boost, bool active)
    {
        base.HandleBoostActivated(boost, active);
        if (boost.boostId == BoostId.DOUBLE_SPEED)
        {
            s_speed = active ? 2 : 1;
            GameEvents.SendSpeedChangedEvent();
        }
    }

    /// <summary>
    /// Returns the product of both factors; for example, an active boost with an offer speed of 1.5
    /// gives 2 × 1.5 = 3.
    /// </summary>
    public static float GetSpeed()
    {
        return s_speed * s_limitedOfferSpeed;
    }

    public static void SetLimitedOfferSpeed(float speed)
    {
        s_limitedOfferSpeed = speed;
        GameEvents.SendSpeedChangedEvent();
    }
}
