using System;
using System.Collections;
using System.Collections.Generic;

public abstract class BucketBase
{
    public BucketBase() { throw new System.NotImplementedException(); }
    public abstract string GetBucketKey();
    public virtual void AddKeys(System.Collections.Generic.Dictionary<string, BucketBase> keyBucketDict) { throw new System.NotImplementedException(); }
    public virtual bool GetAllowsCloudSave() { throw new System.NotImplementedException(); }
    public virtual void HandleBucketServerData(System.Collections.Hashtable data) { throw new System.NotImplementedException(); }
    protected void CompareKeysGreater(System.Collections.Hashtable data, string key, string subKey) { throw new System.NotImplementedException(); }
}
