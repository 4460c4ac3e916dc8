using System.Collections;
using System.Collections.Generic;

using Core.Utils;
using Evrario.Utils;

namespace Evrario
{
    /// <summary>
    /// Bank and inventory changes made on this client and sent to the server. Each stays pending,
    /// and counts on top of the server's balances, until the server has accepted it and a later live
    /// bank or inventory response (which then includes it) has arrived.
    /// </summary>
    public class MutationHistoryManager : MonoSingleton<MutationHistoryManager>
    {
        const string TYPE_BANK = "bank";
        const string TYPE_INVENTORY = "inventory";

        class Mutation
        {
            public string type;
            public string code;
            public int quantity;
            public bool accepted;
        }

        List<Mutation> m_pendingMutations = new List<Mutation>();

        #region Initialize

        protected override void Init()
        {
            EvrarioEvents.BankFetched += HandleBankFetched;
            InventoryEvents.InventoryFetched += HandleInventoryFetched;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            EvrarioEvents.BankFetched -= HandleBankFetched;
            InventoryEvents.InventoryFetched -= HandleInventoryFetched;
        }

        // Requests run in order, so a live response arriving after the server accepted a mutation
        // already includes it.
        void HandleBankFetched()
        {
            m_pendingMutations.RemoveAll(mutation => mutation.accepted && mutation.type == TYPE_BANK);
        }

        void HandleInventoryFetched(bool fromCache)
        {
            if (!fromCache)
            {
                m_pendingMutations.RemoveAll(mutation => mutation.accepted && mutation.type == TYPE_INVENTORY);
            }
        }

        #endregion

        #region Balances

        /// <summary>
        /// Sum of the pending changes to that currency; negative for pending spends.
        /// </summary>
        public int GetBankMutation(string currencyCode)
        {
            return GetPendingQuantity(TYPE_BANK, currencyCode);
        }

        public int GetInventoryMutation(string itemCode)
        {
            return GetPendingQuantity(TYPE_INVENTORY, itemCode);
        }

        /// <summary>
        /// Quantity of that item held through pending mutations only; non-zero means the player
        /// owns it before the server has confirmed it.
        /// </summary>
        public int GetInventoryItemBalance(string itemCode)
        {
            return GetPendingQuantity(TYPE_INVENTORY, itemCode);
        }

        int GetPendingQuantity(string type, string code)
        {
            int quantity = 0;
            foreach (Mutation mutation in m_pendingMutations)
            {
                if (mutation.type == type && mutation.code == code)
                {
                    quantity += mutation.quantity;
                }
            }
            return quantity;
        }

        #endregion

        #region Transactions

        public void DoBankTransaction(string currencyCode, int quantity)
        {
            DoTransaction(TYPE_BANK, currencyCode, quantity);
        }

        public void DoInventoryTransaction(string itemCode, int quantity)
        {
            DoTransaction(TYPE_INVENTORY, itemCode, quantity);
        }

        /// <summary>
        /// Records the change at once and sends it to the server's mutations endpoint, as
        /// {"bank" or "inventory": {code: quantity}}. A refused or failed request leaves it pending.
        /// </summary>
        void DoTransaction(string type, string code, int quantity)
        {
            Mutation mutation = new Mutation() { type = type, code = code, quantity = quantity };
            m_pendingMutations.Add(mutation);

            var request = new Request()
            {
                method = "POST",
                endpoint = "mutations",
                cacheToDisk = false
            };
            Hashtable deltas = new Hashtable();
            deltas.Add(code, quantity);
            request.requestData.args.Add(type, deltas);

            MonoSingleton<Server>.Instance.QueueRequest(request, string.Empty, error => { }, response => mutation.accepted = true);
        }

        #endregion
    }
}
