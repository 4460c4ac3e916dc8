/*
 * Two small Core buckets: one registers a haptic toggle name under the key
 * "BUCKET_HAPTIC_MANAGER", the other a colour-blind toggle name under "BUCKET_PALETTE". Each adds
 * its name to the shared lookup after the base keys.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    public class BucketHaptic : BucketBase
    {
        private const string BUCKET_KEY = "BUCKET_HAPTIC_MANAGER";

        public const string HAPTIC_ENABLED = "haptic_enabled";

        public BucketHaptic() : base() 
        {
        }

        public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
        {
            base.AddKeys(keyBucketDict);
            keyBucketDict.Add(HAPTIC_ENABLED, this);
        }

        public override string GetBucketKey()
        {
            return BUCKET_KEY;
        }
    }

    public class BucketPalette : BucketBase
    {
        private const string BUCKET_KEY = "BUCKET_PALETTE";

        /// <summary>
        /// The value matches the identifier in upper case, unlike the lowercase names in the other
        /// buckets.
        /// </summary>
        public const string COLOR_BLIND_ON = "COLOR_BLIND_ON";

        public BucketPalette() : base()
        {
        }

        public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
        {
            base.AddKeys(keyBucketDict);
            keyBucketDict.Add(COLOR_BLIND_ON, this);
        }

        public override string GetBucketKey()
        {
            return BUCKET_KEY;
        }
    }
}
