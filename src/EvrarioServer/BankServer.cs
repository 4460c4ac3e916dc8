using System;
using System.Collections;
using System.Collections.Generic;

namespace EvrarioServer
{
    public class BankServer
    {
        public BankServer(EvrarioServer.BankServer.IDelegate d) { throw new System.NotImplementedException(); }
        public void GetBank() { throw new System.NotImplementedException(); }
        public void GetCurrencies() { throw new System.NotImplementedException(); }
        public interface IDelegate
        {
            void GetBankSuccess(Evrario.ResponseObjectHandler responseObjectHandler);
            void GetBankCacheSuccess(Evrario.ResponseObjectHandler responseObjectHandler);
            void GetBankFail();
            void GetCurrenciesSuccess(System.Collections.Generic.List<LanneVik.Currency> currencies);
            void GetCurrenciesFail();
        }
    }
}
