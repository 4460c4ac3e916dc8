using Core.Analytics;
using Core.Utils;

namespace Core.GDPR
{
    /// <summary>
    /// The player's answer to the data-consent (GDPR) question, saved in BucketGDPR under the
    /// sub-key CONSENT_ID: whether they agreed, and when (epoch ms).
    /// </summary>
    public class GDPRManager : MonoSingleton<GDPRManager>
    {
        public const string CONSENT_ID = "analytics";

        protected override void Init()
        {
        }

        public bool HasAnsweredGDPR()
        {
            return SaveDataManager.GetLong(BucketGDPR.TIME_AGREED, CONSENT_ID, 0) != 0;
        }

        /// <summary>
        /// Saves the answer; the attribution service, which waits for it, then connects.
        /// </summary>
        public void SetAnswer(bool agreed)
        {
            SaveDataManager.SetBool(BucketGDPR.AGREED, CONSENT_ID, agreed);
            SaveDataManager.SetLong(BucketGDPR.TIME_AGREED, CONSENT_ID, Date.GetEpochTimeMills());
            MonoSingleton<TenjinSetup>.Instance.InitialiseTenjin();
        }
    }
}
