/*
 * A singleton that connects the Tenjin SDK and reports purchases to it, fetching the SDK instance
 * by API key on every call. It connects at startup only once the GDPR manager reports an answer,
 * and it connects again whenever the app resumes.
 */
using UnityEngine;
using Core.Utils;
using Core.GDPR;

namespace Core.Analytics
{
    public class TenjinSetup : MonoSingleton<TenjinSetup>
    {
        private const string TENJIN_API_KEY = "YOUR_TENJIN_API_KEY";

        protected override void Init()
        {
            // Until GDPR is answered nothing connects here, and InitialiseTenjin stays public so
            // it can be run after consent.
            if(MonoSingleton<GDPRManager>.Instance.HasAnsweredGDPR())
            {
                InitialiseTenjin();
            }
        }

        public void InitialiseTenjin()
        {
            BaseTenjin instance = Tenjin.getInstance(TENJIN_API_KEY);
            instance.Connect();
        }
      
        public void ProductPurchased(decimal price, string currencyCode, string productCode)
        {
            BaseTenjin instance = Tenjin.getInstance(TENJIN_API_KEY);
            // Each purchase is sent as quantity 1, with the decimal price converted to double and
            // the last three arguments left null.
            instance.Transaction(productCode, currencyCode, 1, decimal.ToDouble (price), null, null, null);
        }
        
        void OnApplicationPause(bool pauseStatus){
            // Pausing does nothing; only the return from pause reconnects.
            if(pauseStatus == true){
            } else {
                //App is returning from paused state
                BaseTenjin instance = Tenjin.getInstance(TENJIN_API_KEY);
                instance.Connect();
            }
        }
    }
}
