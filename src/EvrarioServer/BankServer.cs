using Core.Utils;
using Evrario;

namespace EvrarioServer
{
    /// <summary>
    /// Fetches the player's bank (GET bank: the bank document as the first hit) and the list of
    /// currencies (GET currencies), both kept on disk for the next start.
    /// </summary>
    public class BankServer
    {
        public interface IDelegate
        {
            void GetBankSuccess(ResponseObjectHandler responseObjectHandler);
            void GetBankCacheSuccess(ResponseObjectHandler responseObjectHandler);
            void GetBankFail();
            void GetCurrenciesSuccess(System.Collections.Generic.List<LanneVik.Currency> currencies);
            void GetCurrenciesFail();
        }

        private IDelegate m_delegate;

        public BankServer(IDelegate d)
        {
            m_delegate = d;
        }

        public void GetBank()
        {
            Request request = new Request() { method = "GET", endpoint = "bank", cacheToDisk = true };
            MonoSingleton<Server>.Instance.QueueRequest(request, "bank", error => m_delegate.GetBankFail(), m_delegate.GetBankSuccess, m_delegate.GetBankCacheSuccess);
        }

        public void GetCurrencies()
        {
            Request request = new Request() { method = "GET", endpoint = "currencies", cacheToDisk = true };
            MonoSingleton<Server>.Instance.QueueRequest(request, "currencies", error => m_delegate.GetCurrenciesFail(), GotCurrencies, GotCurrencies);
        }

        private void GotCurrencies(ResponseObjectHandler handler)
        {
            m_delegate.GetCurrenciesSuccess(handler.GetHits<LanneVik.Currency>());
        }
    }
}
