using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public class MutationHistoryManager : Core.Utils.MonoSingleton<Evrario.MutationHistoryManager>
    {
        protected override void Init() { }
        public int GetBankMutation(string currencyCode) { throw new System.NotImplementedException(); }
        public int GetInventoryItemBalance(string itemCode) { throw new System.NotImplementedException(); }
        public int GetInventoryMutation(string itemCode) { throw new System.NotImplementedException(); }
        public void DoInventoryTransaction(string itemCode, int quantity) { throw new System.NotImplementedException(); }
    }
}
