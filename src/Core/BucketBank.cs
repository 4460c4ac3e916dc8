/*
 * A bucket in Core that registers two currency key names and, when server data arrives, runs the
 * base handling before its own comparison on the currency amount key.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Core
{
    public class BucketBank : BucketBase
    {
        private const string BUCKET_KEY = "BUCKET_BANK";

        public const string BANK_CURRENCY_AMMOUNT = "bank_currency_ammount";
        public const string BANK_CURRENCY_GIFT_REGISTRATION = "bank_currency_gift_registration";

        public BucketBank() : base() { }
        public override string GetBucketKey()
        {
            return BUCKET_KEY;
        }

        public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
        {
            base.AddKeys(keyBucketDict);
            // Base keys are added first, and a name already present makes Dictionary.Add throw.
            keyBucketDict.Add(BANK_CURRENCY_AMMOUNT, this);

            keyBucketDict.Add(BANK_CURRENCY_GIFT_REGISTRATION, this);
        }

        public override void HandleBucketServerData(Hashtable data)
        {
            base.HandleBucketServerData(data);

            HandleServerData(data);
        }

        private void HandleServerData(Hashtable data)
        {
            // The bound of 1 gives one pass, with i = 0, so CompareKeysGreater receives the amount
            // key and the suffix string "0".
            for (int i = 0; i < 1; i++)
            {
                CompareKeysGreater(data, BANK_CURRENCY_AMMOUNT, i.ToString());
            }
        }
    }
}
