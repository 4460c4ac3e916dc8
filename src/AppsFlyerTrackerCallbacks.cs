using Core.Utils;
using JetBrains.Annotations;
using static LanneVik.Player;
using Evrario.Au;
using Evrario.Network;
using System.Collections;
using UnityEngine;

/// <summary>
/// This class is an example of the delegate methods from AppsFlyerTrackerCallbacks.cs
/// It corrisponds the using statment at the top of the file.
/// 
/// With the following methods we can get the callbacks from AppsFlyer. 
/// 
/// (information taken from AppsFlyer support)
/// 1. IDFA/ADID:
/// The callbacks will have the IDFA/ADID value that identifies the new device.
/// 
/// 2. AppsFlyer ID:
/// This value also identifies the user, but it is the ID that open the report in the Dashboard. 
/// 
/// 3. Adset/ Campaign / siteID / subadgroup / Advertising partner
/// This is important information that will be available only for attributed installations. 
/// This is the meaning that the ID is from a media source and not organic.
/// </summary>
[UsedImplicitly]
public class AppsFlyerTrackerCallbacks : MonoSingleton<AppsFlyerTrackerCallbacks>
	{
		/// <summary>
		/// Keys read from the decoded conversion JSON. Lookups are exact, so a key spelled
		/// differently reads as null.
		/// </summary>
		private static string CONVERSION_KEY_STATUS = "af_status";
		private static string CONVERSION_KEY_CAMPAIGN = "campaign";
		private static string CONVERSION_KEY_SOURCE = "media_source";

        /// <summary>
        /// Status values are compared exactly and are case sensitive. Any other value is treated as
        /// neither organic nor non-organic.
        /// </summary>
        public static string CONVERSION_STATUS_ORGANIC = "Organic";
        public static string CONVERSION_STATUS_NONORGANIC = "Non-organic";

        /// <summary>
        /// The public handlers below are called by name by the AppsFlyer plugin, not from code, so
        /// their names must stay as they are.
        /// </summary>
        protected override void Init()
        {

        }

        protected override void Update()
        {
			
        }

        //Handler for Conversion Data (Both Non-Organic and Organic)
        //to get get conversion data for both types (organic and non-organic
        // we need to set appsFlyer.getConversionData = true;
        public void didReceiveConversionData(string conversionData)
        {
            // A null or empty payload is ignored and PlayerHandler is never told.
            if (!string.IsNullOrEmpty(conversionData))
            {
                // The payload must decode to a JSON object. Anything else leaves jsonObj null, and
                // the lookup below then throws.
                Hashtable jsonObj = JSON.JsonDecode(conversionData) as Hashtable;

                string source = null;
                string campaign = null;

                // A missing key or a non-string value gives a null status.
                string status = jsonObj[CONVERSION_KEY_STATUS] as string;
                if (!string.IsNullOrEmpty(status))
                {
                    // Organic installs carry no source or campaign, so both stay null.
                    if (status == CONVERSION_STATUS_ORGANIC)

                    {
                    }
                    else if (status == CONVERSION_STATUS_NONORGANIC)
                    {
                        // Only non-organic installs read source and campaign. Either can still be
                        // null if absent.
                        source = jsonObj[CONVERSION_KEY_SOURCE] as string;
                        campaign = jsonObj[CONVERSION_KEY_CAMPAIGN] as string;
                    }
                }

                // Built for every non-empty payload, even with a null or unknown status.
                Acquisition acquisition = new Acquisition
                {
                    status = status, campaign = campaign, source = source
                };
                MonoSingleton<PlayerHandler>.Instance.HandleConversionData(acquisition);
            }
        }

        //Handler for Conversion Data Failures
        public void didReceiveConversionDataWithError(string error)
        {
        }


        //iOS Specific - OnValidateInApp "Validate and Get Response" Success
        public void didFinishValidateReceipt(string validateResult)
        {
        }


        //iOS Specific - OnValidateInApp "Validate and Get Response" Failure
        public void didFinishValidateReceiptWithError(string error)
        {
        }


        //Handler for adding Deeplink support (this support for iOS and Android)
        public void onAppOpenAttribution(string validateResult)
        {
        }


        //Handler for when Deeplink is triggered with errors
        public void onAppOpenAttributionFailure(string error)
        {
        }

        //Android specific - In-App-purchase Callback Success
        public void onInAppBillingSuccess()
        {
        }

        //Android specific - In-App-purchase Callback Failure
        public void onInAppBillingFailure(string error)
        {
        }
    }
