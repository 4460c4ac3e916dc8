/*
 * Claims one timestamps key and six counting keys for this bucket in a shared key-to-bucket map.
 * It identifies the bucket by its own key and turns cloud save off.
 */
using System.Collections.Generic;

public class BucketAnalyticsUAEvents : BucketBase
{
    private const string BUCKET_KEY = "ANALYTICS_UA_EVENTS_PROMOTION";
    public const string ANALYTICS_UA_EVENTS_TIMESTAMPS = "analytics_UA_events_timeStamps";

    public BucketAnalyticsUAEvents()
    {

    }
    
    public override string GetBucketKey()
    {
        return BUCKET_KEY;
    }

    public override bool GetAllowsCloudSave()
    {
        return false;
    }

    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
        base.AddKeys(keyBucketDict);
        // Dictionary.Add throws on a key already present, so each of these strings must be unique
        // across every bucket that fills the same map.
        keyBucketDict.Add(ANALYTICS_UA_EVENTS_TIMESTAMPS, this);
        keyBucketDict.Add("_Y_SessionsIn_X_Milliseconds", this);
        keyBucketDict.Add("_Y_TimeSpentIn_X_Milliseconds", this);
        keyBucketDict.Add("_Y_AdsWatchedIn_X_Milliseconds", this);
        keyBucketDict.Add("_Y_InterAdsWatchedIn_X_Milliseconds", this);
        keyBucketDict.Add("_Y_RewardAdsWatchedIn_X_Milliseconds", this);
        keyBucketDict.Add("_Y_AdsClickedIn_X_Milliseconds", this);
    }
}
