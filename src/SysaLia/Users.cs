/*
 * Builds and queues player-account requests to the users endpoint. These cover creating a player,
 * reading players, updating profile and acquisition data, and the facebook-authenticate action.
 * Each method fills a Request and lets an options object write its arguments or payload. It then
 * hands the request to the Server singleton with the caller's error, success and optional cache
 * callbacks. Requests aimed at the signed-in player read its ID from Server.AuthDetails when the
 * request is built.
 */
using System.Collections;
using System.Security.Cryptography;
using Core.Utils;
using Facebook.Unity;
using LanneVik;
using Evrario;

namespace SysaLia
{
    public class Users
    {
        #region Create User

        public static void CreateUser(string locale, System.Action<Hashtable> errorCallback, System.Action<ResponseObjectHandler> successCallback, System.Action<ResponseObjectHandler> cacheCallback = null, Hashtable abGroupHashTable = null)
        {
            var request = new Request()
            {
                method = "POST",
                endpoint = "users",
                onlyUseCache = false
            };

            // Creation data goes in the unauthenticated payload. Locale is always sent, AB groups
            // only when a table is given, and the vendor ID comes from VendorId.get().
            request.unAuthPayload = new Hashtable();
            request.unAuthPayload.Add("locale", locale);

            if (abGroupHashTable != null)
            {
                request.unAuthPayload.Add("client_ab_groups", abGroupHashTable);
            }

            request.unAuthPayload.Add("vendor_id", VendorId.get());

            // An empty request group and no cache timeout are passed, unlike the option-based
            // calls below.
            MonoSingleton<Server>.Instance.QueueRequest(request, string.Empty, errorCallback, successCallback, cacheCallback);
        }
        #endregion

        #region GetUsers

        /// <summary>
        /// Options for GetUsers, carrying the player IDs to fetch.
        /// </summary>
        public class UsersOptions : BaseOptions
        {
            private string[] m_playerIDs;

            public UsersOptions(string[] playerIDs) { m_playerIDs = playerIDs; }

            override public void UpdateArgs(Hashtable args)
            {
                base.UpdateArgs(args);
                // The whole IDs array is added as one argument, after the base arguments.
                args.Add("player_ids", m_playerIDs);
            }
        }

        public static void GetUsers(UsersOptions requestOptions, System.Action<Hashtable> errorCallback, System.Action<ResponseObjectHandler> successCallback, System.Action<ResponseObjectHandler> cacheCallback = null)
        {
            var request = new Request()
            {
                method = "GET",
                endpoint = "users",
                uriObject = MonoSingleton<Server>.Instance.AuthDetails.authPlayerId,
                cacheToDisk = false,
                ignoreFrozenRequestsFlag = true
            };

            requestOptions.UpdateArgs(request.requestData.args);

            MonoSingleton<Server>.Instance.QueueRequest(request, requestOptions.requestGroupId, errorCallback, successCallback, cacheCallback, requestOptions.cacheTimeOut);
        }
        #endregion

        #region UpdateUsers

        public class UpdateOptions : BaseOptions
        {
            private string m_countryCode;
            private string m_facebookBusinessToken;
            private string m_name;
            private string m_notificationToken;
            private string m_facebookID;
            private string m_facebookAuthCode;
            private string m_advertisingID;
            private string m_vendorID;

            /// <summary>
            /// Every field is optional. The constructor only stores the values, and UpdateArgs
            /// decides which are sent.
            /// </summary>
            public UpdateOptions(string countryCode = null, string facebookAuthCode = null, string businessToken = null, string name = null, string facebookID = null, string notificationToken = null, string advertisingID = null, string vendorID = null)
            {
                m_countryCode = countryCode;
                m_facebookAuthCode = facebookAuthCode;
                m_facebookBusinessToken = businessToken;
                m_name = name;
                m_facebookID = facebookID;
                m_notificationToken = notificationToken;
                m_advertisingID = advertisingID;
                m_vendorID = vendorID;
            }

            public override void UpdateArgs(Hashtable args)
            {
                base.UpdateArgs(args);

                // Only fields with a non-empty value are added. For example, UpdateOptions(name:
                // "x") adds just a name argument beside the base arguments.
                if (!string.IsNullOrEmpty(m_countryCode))
                {
                    args.Add("country", m_countryCode);
                }

                if (!string.IsNullOrEmpty(m_facebookAuthCode))
                {
                    args.Add("facebook_auth_code", m_facebookAuthCode);
                }

                if (!string.IsNullOrEmpty(m_facebookID))
                {
                    args.Add("facebook_id", m_facebookID);
                }

                if (!string.IsNullOrEmpty(m_facebookBusinessToken))
                {
                    args.Add("facebook_business_token", m_facebookBusinessToken);
                }

                if (!string.IsNullOrEmpty(m_name))
                {
                    args.Add("name", m_name);
                }

                if (!string.IsNullOrEmpty(m_notificationToken))
                {
                    args.Add("push_notification_token", m_notificationToken);
                }

                if (!string.IsNullOrEmpty(m_advertisingID))
                {
                    args.Add("advertising_id", m_advertisingID);
                }

                if (!string.IsNullOrEmpty(m_vendorID))
                {
                    args.Add("vendor_id", m_vendorID);
                }
            }
        }

        public static void UpdateUser(UpdateOptions requestOptions, System.Action<Hashtable> errorCallback, System.Action<ResponseObjectHandler> successCallback, System.Action<ResponseObjectHandler> cacheCallback = null)
        {
            var request = new Request()
            {
                method = "PUT",
                endpoint = "users",
                uriObject = MonoSingleton<Server>.Instance.AuthDetails.authPlayerId,
                cacheToDisk = false
            };

            requestOptions.UpdateArgs(request.requestData.args);

            MonoSingleton<Server>.Instance.QueueRequest(request, requestOptions.requestGroupId, errorCallback, successCallback, cacheCallback, requestOptions.cacheTimeOut);
        }
        #endregion

        #region UpdatePlayerAcquisitionData

        public class UpdatePlayerAcquisitionDataOptions: BaseOptions
        {
            string m_playerID;
            Player.Acquisition m_acquisition;

            public UpdatePlayerAcquisitionDataOptions(string playerID, Player.Acquisition acquisition)
            {
                m_playerID = playerID;
                m_acquisition = acquisition;
            }

            public string GetPlayerID()
            {
                return m_playerID;
            }

            public override void UpdateArgs(Hashtable args)
            {
                base.UpdateArgs(args);
                // The acquisition object is turned into a table and sent as one acquisition
                // argument; a null acquisition throws here.
                args.Add("acquisition", m_acquisition.GenerateHashTable());
            }
        }

        public static void UpdatePlayerAcquisitionData(UpdatePlayerAcquisitionDataOptions options, System.Action<Hashtable> errorCallback, System.Action<ResponseObjectHandler> successCallback)
        {
            var request = new Request()
            {
                method = "PUT",
                endpoint = "users",
                uriObject = options.GetPlayerID()
            };

            options.UpdateArgs(request.requestData.args);

            MonoSingleton<Server>.Instance.QueueRequest(request, options.requestGroupId, errorCallback, successCallback);
        }

        #endregion

        #region FacebookAuthenticate

        public class FBAuthOptions : BaseOptions
        {
            string m_authPlayer;
            string m_facebookID;
            string m_businessToken;
            string m_authToken;
            string m_installID;
            string m_locale;
            string m_gameID;
            string m_gameEditionID;
            string m_gameEditionVersion;

            public FBAuthOptions(string authPlayerId, string facebookId, string businessToken, string authToken, string installId, string locale, string gameId, string gameEditionId, string gameEditionversion)
            {
                m_authPlayer = authPlayerId;
                m_facebookID = facebookId;
                m_businessToken = businessToken;
                m_authToken = authToken;
                m_installID = installId;
                m_locale = locale;
                m_gameID = gameId;
                m_gameEditionID = gameEditionId;
                m_gameEditionVersion = gameEditionversion;
            }

            public Hashtable GeneratePayload()
            {
                // All nine keys are always added, including null values, unlike UpdateOptions,
                // which skips empty fields.
                Hashtable payload = new Hashtable();

                payload.Add("auth_player_id", m_authPlayer);
                payload.Add("facebook_id", m_facebookID);
                payload.Add("facebook_business_token", m_businessToken);
                payload.Add("facebook_auth_code", m_authToken);
                payload.Add("install_id", m_installID);
                payload.Add("locale", m_locale);
                payload.Add("game_id", m_gameID);
                payload.Add("game_edition_id", m_gameEditionID);
                payload.Add("game_edition_version", m_gameEditionVersion);

                return payload;
            }
        }

        public static void FacebookAuthenticate(FBAuthOptions options, System.Action<Hashtable> errorCallback, System.Action<ResponseObjectHandler> successCallback, System.Action<ResponseObjectHandler> cacheCallback = null)
        {
            // The payload goes in the unauthenticated part of the request, while UpdateArgs still
            // writes the base arguments.
            Hashtable payload = options.GeneratePayload();

            var request = new Request()
            {
                method = "POST",
                endpoint = "users",
                action = "facebook-authenticate",
                unAuthPayload = payload
            };

            options.UpdateArgs(request.requestData.args);

            // A null request group is passed here, where CreateUser passes an empty string.
            MonoSingleton<Server>.Instance.QueueRequest(request, null, errorCallback, successCallback, cacheCallback);

        }

        #endregion
    }
}
