/*
 * A bucket keyed "GDPR" that registers an agreement flag name and an agreement time name to itself
 * after the base registration.
 */
using System.Collections.Generic;
using UnityEngine;

public class BucketGDPR : BucketBase
{
    private const string BUCKET_KEY = "GDPR";
    public const string AGREED = "agreed_";
    public const string TIME_AGREED = "time_agreed_";

    public BucketGDPR() : base() { }

    public override string GetBucketKey()
    {
        return BUCKET_KEY;
    }

    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
        base.AddKeys(keyBucketDict);
        // Dictionary.Add throws if any bucket already added either of these names.
        keyBucketDict.Add(AGREED, this);
        keyBucketDict.Add(TIME_AGREED, this);
    }
}
