using System.Collections.Generic;

/// <summary>
/// How many times each special offer was shown and the time, session and boot of the last time,
/// with the offer's id as subKey; stored locally only because GetAllowsCloudSave returns false.
/// </summary>
public class BucketSpecialOffer : BucketBase
{
    private const string BUCKET_KEY = "BUCKET_SPECIAL_OFFER";

    public const string SHOWN_COUNT = "special_offer_shown_count";
    public const string SHOWN_TIMESTAMP = "special_offer_shown_timestamp";
    public const string SHOWN_SESSION = "special_offer_shown_session";
    public const string SHOWN_BOOT = "special_offer_shown_boot";

    public BucketSpecialOffer() : base() { }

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
        keyBucketDict.Add(SHOWN_COUNT, this);
        keyBucketDict.Add(SHOWN_TIMESTAMP, this);
        keyBucketDict.Add(SHOWN_SESSION, this);
        keyBucketDict.Add(SHOWN_BOOT, this);
    }
}
