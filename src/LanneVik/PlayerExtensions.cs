/*
 * Searches a player's acquisition records and returns the first entry that matches either a
 * campaign hash or the organic conversion status. Both searches pass over null entries. They
 * return null when the array is null or empty or has no match.
 */
namespace LanneVik
{
    public static class PlayerExtensions
    {
        #region Public Methods

        public static Player.Acquisition GetAcquisitionWithCampaignHash(this Player obj, string campaignHash)
        {
            if (obj.acquisition != null && obj.acquisition.Length > 0)
            {
                for (int i = 0; i < obj.acquisition.Length; i++)
                {
                    Player.Acquisition acq = obj.acquisition[i];

                    // Plain string equality, so a null campaignHash matches an entry whose hash is
                    // also null.
                    if (acq != null && acq.campaignHash == campaignHash)
                    {
                        return acq;
                    }
                }
            }

            return null;
        }

        public static Player.Acquisition GetOrganicAcquisition(this Player obj)
        {
            if (obj.acquisition != null && obj.acquisition.Length > 0)
            {
                for (int i = 0; i < obj.acquisition.Length; i++)
                {
                    Player.Acquisition acq = obj.acquisition[i];

                    // Only the earliest organic entry is returned, even if later entries are
                    // organic too.
                    if (acq != null && acq.status == AppsFlyerTrackerCallbacks.CONVERSION_STATUS_ORGANIC)
                    {
                        return acq;
                    }
                }
            }

            return null;
        }

        #endregion
    }
}
