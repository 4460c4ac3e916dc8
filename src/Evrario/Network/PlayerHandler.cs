using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

using Core.Utils;
using Evrario.Utils;
using LanneVik;
using SysaLia;

namespace Evrario.Network
{
    /// <summary>
    /// Keeps the signed-in player and records where the install came from: the attribution SDK's
    /// conversion data becomes one of the player's acquisitions on the server.
    /// </summary>
    public class PlayerHandler : MonoSingleton<PlayerHandler>
    {
        Player m_player;
        /// <summary>
        /// Conversion data that arrived before there was a player to send it for.
        /// </summary>
        Player.Acquisition m_pendingAcquisition;

        #region Initialize

        protected override void Init()
        {
            EvrarioEvents.NewPlayer += HandlePlayer;
            EvrarioEvents.PlayerSwappedAccount += HandlePlayer;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            EvrarioEvents.NewPlayer -= HandlePlayer;
            EvrarioEvents.PlayerSwappedAccount -= HandlePlayer;
        }

        void HandlePlayer(Player player)
        {
            m_player = player;
            if (m_pendingAcquisition != null)
            {
                Player.Acquisition acquisition = m_pendingAcquisition;
                m_pendingAcquisition = null;
                HandleConversionData(acquisition);
            }
        }

        #endregion

        #region Acquisition

        /// <summary>
        /// Sends the acquisition unless the player already has it: an organic one when the player
        /// already has an organic acquisition, otherwise one with the same campaign. A player not
        /// known yet in this run is fetched first.
        /// </summary>
        public void HandleConversionData(Player.Acquisition acquisition)
        {
            acquisition.sourceHash = GetHash(acquisition.source);
            acquisition.campaignHash = GetHash(acquisition.campaign);

            string playerId = MonoSingleton<Server>.Instance.AuthDetails.authPlayerId;
            if (string.IsNullOrEmpty(playerId))
            {
                m_pendingAcquisition = acquisition;
            }
            else if (m_player == null)
            {
                Users.GetUsers(new Users.UsersOptions(new string[] { playerId }),
                    error => SendAcquisition(playerId, acquisition),
                    response =>
                    {
                        m_player = response.GetHitFromIndex<Player>(0);
                        SendAcquisition(playerId, acquisition);
                    });
            }
            else
            {
                SendAcquisition(playerId, acquisition);
            }
        }

        void SendAcquisition(string playerId, Player.Acquisition acquisition)
        {
            if (m_player != null)
            {
                bool organic = acquisition.status == AppsFlyerTrackerCallbacks.CONVERSION_STATUS_ORGANIC;
                if (organic ? m_player.GetOrganicAcquisition() != null : m_player.GetAcquisitionWithCampaignHash(acquisition.campaignHash) != null)
                {
                    return;
                }
            }

            var options = new Users.UpdatePlayerAcquisitionDataOptions(playerId, acquisition);
            Users.UpdatePlayerAcquisitionData(options, HandleUpdateFailed, HandleUpdateSuccess);
        }

        void HandleUpdateSuccess(ResponseObjectHandler responseObjectHandler)
        {
            Player player = responseObjectHandler.GetHitFromIndex<Player>(0);
            if (player != null)
            {
                m_player = player;
            }
        }

        void HandleUpdateFailed(Hashtable error)
        {
        }

        /// <summary>
        /// Lower-case hex MD5 of the text, or null for null.
        /// </summary>
        static string GetHash(string text)
        {
            if (text == null)
            {
                return null;
            }
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        }

        #endregion
    }
}
