/*
 * A bucket with only its own key, "BUCKET_DEFAULT", and no extra key names.
 */
using UnityEngine;

public class BucketDefault : BucketBase
{
    private const string BUCKET_KEY = "BUCKET_DEFAULT";

    public BucketDefault() : base() { }

    public override string GetBucketKey()
    {
        return BUCKET_KEY;
    }
}
