/*
 * A bucket that registers three ad-related key names to itself in a shared lookup and reports
 * false for cloud save.
 */
using System.Collections.Generic;
using UnityEngine;

public class BucketAds : BucketBase
{
    private const string BUCKET_KEY = "BUCKET_ADS";

    public const string ADS_WATCHED = "ads_watched";
    public const string FREE_NO_ADS_TIME = "free_no_ads_time";
    public const string HAS_PURCHASED_NO_ADS = "has_purchased_no_ads";

    public BucketAds() : base() { }
    public override string GetBucketKey()
    {
        return BUCKET_KEY;
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate name, so each of these names can be registered by only
    /// one bucket per dictionary.
    /// </summary>
    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
        base.AddKeys(keyBucketDict);
        keyBucketDict.Add(ADS_WATCHED, this);
        keyBucketDict.Add(FREE_NO_ADS_TIME, this);
        keyBucketDict.Add(HAS_PURCHASED_NO_ADS, this);
    }

    public override bool GetAllowsCloudSave()
    {
        return false;
    }
}
