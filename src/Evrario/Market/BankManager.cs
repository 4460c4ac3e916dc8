/*
 * Answers currency questions for the shop by adding the last bank balances the server returned to
 * pending balance changes from MutationHistoryManager. Init creates a BankServer with this object
 * as delegate and requests the bank and the currency list. The delegate callbacks store the
 * response handler that every balance query reads. The same two requests repeat when a new player
 * appears or the account is swapped.
 */
using UnityEngine;
using System.Collections.Generic;

using Core.Utils;
using Core.Events;
using EvrarioServer;
using LanneVik;
using Evrario.Utils;

namespace Evrario.Market
{
    public class BankManager : MonoSingleton<BankManager>, BankServer.IDelegate
    {
        BankServer m_bankServer;
        /// <summary>
        /// Last bank response, from cache or from the server. Until one arrives it stays null, and
        /// every server balance reads as zero before pending mutations are added.
        /// </summary>
        ResponseObjectHandler m_responseObjectHandler;

        //
        // Currencies
        //

        #region Currencies

        public bool CanAffordProduct(LanneVik.Product product)
        {
            LanneVik.Bank bank = GetBankObjectFromCache();

            string currencyCode = product.GetCostCurrency();
            int cost = product.GetCost();
            int bankMutation = MonoSingleton<MutationHistoryManager>.Instance.GetBankMutation(currencyCode);

            // Add current server balance to the mutation history balance.
            int totalBalance = 0;
            if (bank != null && bank.balances.ContainsKey(currencyCode))
            {
                totalBalance = bank.balances[currencyCode];
            }

            // Pending changes are added without clamping, so a spend made locally lowers what is
            // affordable. For example, a balance of 100 with a pending -30 affords a cost of 70
            // but not 71.
            if (totalBalance + bankMutation >= cost)
            {
                return true;
            }

            return false;
        }

        public int GetCurrencyBalance(string currencyCode)
        {
            LanneVik.Bank bank = GetBankObjectFromCache();

            int totalBalance = 0;
            if (bank != null && bank.balances.ContainsKey(currencyCode))
            {
                totalBalance = bank.balances[currencyCode];
            }

            //
            /// Pending (Hold-On) Mutations
            /// Mutations that the game sent to server, but we got new response already.
            /// 
            int bankMutation = MonoSingleton<MutationHistoryManager>.Instance.GetBankMutation(currencyCode);
            totalBalance += bankMutation;

            // Clamped at zero: a server balance of 20 with a pending -50 reports 0, not -30.
            totalBalance = Mathf.Max(0, totalBalance);

            return totalBalance;
        }

        #endregion

        //
        // Bankserver delegates.
        //

        #region Bankserver delegates

        private LanneVik.Bank GetBankObjectFromCache()
        {
            LanneVik.Bank bank = null;
            if (m_responseObjectHandler != null)
            {
                // The first hit of the response is preferred; the helper object is used only when
                // there is no Bank hit at index 0.
                bank = m_responseObjectHandler.GetHitFromIndex<LanneVik.Bank>(0);
                if (bank == null)
                {
                    bank = m_responseObjectHandler.GetHelperObject<LanneVik.Bank>();
                }
            }

            return bank;
        }

        public void GetBankCacheSuccess(ResponseObjectHandler responseObjectHandler)
        {
            m_responseObjectHandler = responseObjectHandler;
        }

        public void GetBankSuccess(ResponseObjectHandler responseObjectHandler)
        {
            m_responseObjectHandler = responseObjectHandler;
            // Only the live server response raises the bank-fetched event; the cached response in
            // GetBankCacheSuccess updates the data silently.
            EvrarioEvents.SendBankFetchedEvent();
        }

        public void GetBankFail()
        {

        }

        public void GetCurrenciesSuccess(List<LanneVik.Currency> currencies)
        {
            int balance = 0;

            foreach (LanneVik.Currency currency in currencies)
            {
                // Each currency's balance goes through the same cache-plus-mutation path and is
                // broadcast in the order the server listed the currencies.
                balance = MonoSingleton<BankManager>.Instance.GetCurrencyBalance(currency.code);
                CurrencyEvents.SendEventCurrencyUpdate(balance);
            }
        }

        public void GetCurrenciesFail()
        {

        }
        #endregion

        #region Initialize

        protected override void Init()
        {
            m_bankServer = new BankServer(this);
            m_bankServer.GetBank();
            m_bankServer.GetCurrencies();
        }

        protected override void Awake()
        {
            base.Awake();

            // Both handlers call m_bankServer, which Init creates, so they depend on Init having
            // run before either event fires.
            EvrarioEvents.PlayerSwappedAccount += HandleSwappedAccount;
            EvrarioEvents.NewPlayer += HandleNewPlayer;
        }

        void HandleNewPlayer(LanneVik.Player player)
        {
            m_bankServer.GetBank();
            m_bankServer.GetCurrencies();
        }

        void HandleSwappedAccount(LanneVik.Player player)
        {
            m_bankServer.GetBank();
            m_bankServer.GetCurrencies();
        }
        #endregion
    }
}
