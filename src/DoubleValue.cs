/*
 * Keeps a static value multiplier that is 2 while the DOUBLE_VALUE boost is active and 1
 * otherwise.
 */
using UnityEngine;

public class DoubleValue : BaseBoost
{
    /// <summary>
    /// Static, so every instance and caller shares the same multiplier.
    /// </summary>
    private static ulong s_value = 1;

    protected override void HandleBoostActivated(BoostScriptable boost, bool active)
    {
        base.HandleBoostActivated(boost, active);
        if (boost.boostId == BoostId.DOUBLE_VALUE)
        {
            s_value = (ulong)(active ? 2 : 1);
        }
    }

    public static ulong GetValue()
    {
        return s_value;
    }
}
