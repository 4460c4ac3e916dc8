/*
 * Maps the difficulty-offset and current-level-fail keys to this bucket. Since there is no
 * GetAllowsCloudSave override, its cloud-save setting comes from BucketBase.
 */
using System.Collections.Generic;

public class BucketOnboardingLevelSkip : BucketBase
{
    private const string BUCKET_KEY = "BUCKET_ONBOARDING_LEVEL_SKIP";
    public const string DIFFICULTY_ADJUSTED_LEVEL_OFFSET = "DIFFICULTY_ADJUSTED_LEVEL_OFFSET";
    public const string CURRENT_LEVEL_FAILS = "CURRENT_LEVEL_FAILS";
    
    public BucketOnboardingLevelSkip() {}
    
    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
        // Registering either key a second time in the shared map makes Dictionary.Add throw.
        base.AddKeys(keyBucketDict);
        keyBucketDict.Add(DIFFICULTY_ADJUSTED_LEVEL_OFFSET, this);
        keyBucketDict.Add(CURRENT_LEVEL_FAILS, this);
    }

    public override string GetBucketKey()
    {
        return BUCKET_KEY;
    }
}
