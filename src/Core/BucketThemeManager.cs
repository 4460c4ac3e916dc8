/*
 * Save-data bucket that claims two keys, the current theme data and the last unlocked inventory
 * client id, and opts out of cloud save.
 */
using System.Collections.Generic;

namespace Core
{
    public class BucketThemeManager : BucketBase
    {
        const string BUCKET_KEY = "BUCKET_THEME_MANAGER";

        public const string CURRENT_THEME_SAVE_DATA = "theme_save_data";
        public const string LAST_INV_ITEM_UNLOCKED_CLIENT_ID = "LAST_INV_ITEM_UNLOCKED_CLIENT_ID";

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

            // Dictionary.Add throws if another bucket has already registered either key, so each
            // key can map to only one bucket.
            keyBucketDict.Add(CURRENT_THEME_SAVE_DATA, this);
            keyBucketDict.Add(LAST_INV_ITEM_UNLOCKED_CLIENT_ID, this);
        }
    }
}
