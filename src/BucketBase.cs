using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A section of the saved data. Each bucket registers the keys it owns in AddKeys and keeps their
/// values, stored under the full key (key + subKey). SaveDataManager writes every bucket under its
/// GetBucketKey(); the buckets that allow cloud save also go to the server, and
/// HandleBucketServerData takes the server's copy over the local values.
/// </summary>
public abstract class BucketBase
{
    private Hashtable m_data = new Hashtable();
    private Hashtable m_localBeforeServer = new Hashtable();

    public BucketBase()
    {
    }

    #region Public Methods

    public abstract string GetBucketKey();

    /// <summary>
    /// Registers the keys this bucket owns; the base bucket owns none.
    /// </summary>
    public virtual void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
    }

    public virtual bool GetAllowsCloudSave()
    {
        return true;
    }

    /// <summary>
    /// The server's values replace the local ones; the local values from before are kept for
    /// CompareKeysGreater.
    /// </summary>
    public virtual void HandleBucketServerData(Hashtable data)
    {
        m_localBeforeServer = (Hashtable)m_data.Clone();
        foreach (DictionaryEntry entry in data)
        {
            m_data[entry.Key] = entry.Value;
        }
    }

    /// <summary>
    /// The saved values, by full key.
    /// </summary>
    public Hashtable GetData()
    {
        return m_data;
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Keeps the greater of the local value (from before the server data came in) and the server
    /// value of key + subKey, compared as whole numbers.
    /// </summary>
    protected void CompareKeysGreater(Hashtable data, string key, string subKey)
    {
        string fullKey = key + subKey;
        object local = m_localBeforeServer[fullKey];
        object server = data[fullKey];
        if (local != null && server != null && System.Numerics.BigInteger.Parse(local.ToString()) > System.Numerics.BigInteger.Parse(server.ToString()))
        {
            m_data[fullKey] = local;
        }
    }

    #endregion
}
