using System;
using System.Collections;
using System.Collections.Generic;

public abstract class BaseTenjin : UnityEngine.MonoBehaviour
{
    public abstract void Connect();
    public abstract void Transaction(string productId, string currencyCode, int quantity, double unitPrice, string transactionId, string receipt, string signature);
}
