using Core.Utils;
using UnityEngine;

public class PrestigeFisherman : Fisherman
{
    private FishingStation m_fishingStation;
    
    protected override void Awake()
    {
        base.Awake();

        // The station must be on the same GameObject. It is linked during Instantiate, before the
        // manager calls Init.
        m_fishingStation = GetComponent<FishingStation>();
        m_fishingStation.SetFisherman(this);
        m_fishingStation.SetSortingLayer("BoatLine1");
    }

    public void Intro()
    {
        m_fishingStation.Activate(true);
    }

}
