// Stand-in for the Tenjin Unity SDK (install attribution): the SDK's instance, with what was sent to it.
using System.Collections.Generic;

public abstract class BaseTenjin : UnityEngine.MonoBehaviour
{
    public string apiKey { get; internal set; }

    /// <summary>How many times Connect was called.</summary>
    public int connectCount { get; protected set; }

    /// <summary>Every Transaction call, oldest first.</summary>
    public IReadOnlyList<TenjinTransaction> transactions { get { return m_transactions; } }

    public abstract void Connect();

    public abstract void Transaction(string productId, string currencyCode, int quantity, double unitPrice, string transactionId, string receipt, string signature);

    protected readonly List<TenjinTransaction> m_transactions = new List<TenjinTransaction>();
}

public sealed record TenjinTransaction(string productId, string currencyCode, int quantity, double unitPrice, string transactionId, string receipt, string signature);
