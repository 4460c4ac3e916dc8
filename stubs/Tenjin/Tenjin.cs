// Stand-in for the Tenjin Unity SDK (install attribution): one recording instance per API key.
using System.Collections.Generic;

public static class Tenjin
{
    /// <summary>The instance for this key, made on first use on its own GameObject "Tenjin".</summary>
    public static BaseTenjin getInstance(string apiKey)
    {
        if (!s_instances.TryGetValue(apiKey, out BaseTenjin instance) || instance == null)
        {
            instance = new UnityEngine.GameObject("Tenjin").AddComponent<RecordingTenjin>();
            instance.apiKey = apiKey;
            s_instances[apiKey] = instance;
        }
        return instance;
    }

    private sealed class RecordingTenjin : BaseTenjin
    {
        public override void Connect()
        {
            connectCount++;
        }

        public override void Transaction(string productId, string currencyCode, int quantity, double unitPrice, string transactionId, string receipt, string signature)
        {
            m_transactions.Add(new TenjinTransaction(productId, currencyCode, quantity, unitPrice, transactionId, receipt, signature));
        }
    }

    private static readonly Dictionary<string, BaseTenjin> s_instances = new Dictionary<string, BaseTenjin>();
}
