/*
 * Groups the cross-promotion interstitial, banner and localisation keys under one bucket. The
 * constants name the stored keys, AddKeys maps each one to this instance in the shared
 * key-to-bucket map, and GetAllowsCloudSave keeps them out of cloud save.
 */
using System.Collections.Generic;

public class BucketCrossPromotion : BucketBase
{
    private const string BUCKET_KEY = "BUCKET_CROSS_PROMOTION";
    
    public const string CROSSPROMO_BOOT_COUNTER = "interstitial_boot_counter";
    public const string CROSSPROMO_BOOT_FIRST = "interstitial_boot_first";
    public const string INTERSTITITAL_SHOWN_TIMESTAMP = "interstitial_shown_timestamp";
    public const string INTERSTITITAL_SHOWN_THIS_SESSION = "interstitial_shown_this_session";
    /// <summary>
    /// The stored key is the string value, not the constant name, so this counter is saved as
    /// banner_counter. Renaming a constant keeps existing data, but changing its value does not.
    /// </summary>
    public const string CROSSPROMO_ADD_COUNTER = "banner_counter";
    public const string CROSSPROMO_ADD_FIRST = "banner_first";

    public const string PROMOTION_HASH = "CrossPromotionLocHash";
    public const string PROMOTION_INDEX = "CrossPromotionLocIndex";
    public const string PROMOTION_DAY = "CrossPromotionLocDay";

    public BucketCrossPromotion()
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
        // Base keys go in first, and any key here that another bucket already added makes
        // Dictionary.Add throw.
        base.AddKeys(keyBucketDict);
        keyBucketDict.Add(CROSSPROMO_BOOT_COUNTER, this);
        keyBucketDict.Add(CROSSPROMO_BOOT_FIRST, this);
        keyBucketDict.Add(INTERSTITITAL_SHOWN_TIMESTAMP, this);
        keyBucketDict.Add(INTERSTITITAL_SHOWN_THIS_SESSION, this);
        keyBucketDict.Add(CROSSPROMO_ADD_FIRST, this);
        keyBucketDict.Add(CROSSPROMO_ADD_COUNTER, this);
        keyBucketDict.Add(PROMOTION_HASH, this);
        keyBucketDict.Add(PROMOTION_INDEX, this);
        keyBucketDict.Add(PROMOTION_DAY, this);
    }
}
