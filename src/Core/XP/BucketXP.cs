/*
 * Maps the experience, level, first-time-seen flag and prize-unlock-count keys to this bucket,
 * which reports "BUCKET_XP" as its own key.
 */
using System.Collections.Generic;


namespace Core.XP
{
    // Used for storing experience related data
    public class BucketXP : BucketBase
    {
        private const string BUCKET_KEY = "BUCKET_XP";

        public const string EXPERIENCE    = "experience";
        public const string LEVEL         = "level";
        public const string HAS_SEEN_FTUE = "has_seen_ftue";
        public const string NUMBER_OF_PRIZE_UNLOCKS = "number_of_prize_unlocks";


        #region Public Methods

        /// <summary>
        /// Base keys go in first; Dictionary.Add throws if a key is already present, so these names
        /// must be unique across buckets.
        /// </summary>
        public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
        {
            base.AddKeys(keyBucketDict);
            keyBucketDict.Add(EXPERIENCE, 		   this);
            keyBucketDict.Add(LEVEL, 			   this);
            keyBucketDict.Add(HAS_SEEN_FTUE, 	   this);
            keyBucketDict.Add(NUMBER_OF_PRIZE_UNLOCKS, this);
        }

        public override string GetBucketKey()
        {
            return BUCKET_KEY;
        }
        #endregion
    }
}
