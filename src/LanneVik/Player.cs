/*
 * Player profile document exchanged with the server: it holds identity, contact, Facebook auth,
 * push token, activity and acquisition fields. AddMappings pairs each snake_case server key with a
 * lambda that selects the matching field, after the base class has added its own mappings. Nested
 * Acquisition entries are mapped the same way.
 */
using UnityEngine;
using System;
using System.Linq.Expressions;

namespace LanneVik
{
	[Serializable]
	public class Player : Evrario.ServerObjectDocument
	{
		public const string ELLAVIO_PLAYER = "ellavio_player";
		public const string REGULAR_PLAYER = "regular_player";
		public const string GUEST_PLAYER = "guest_player";
		public const string GHOST_PLAYER = "ghost_player";
		
		public string country;
		public string gameCenterId;
		public string emailInvalid;
		public int dateOfBirth;
		public string gender;
		public long facebookAuthLastChecked;
		public string pushNotificationToken;
		public string status;
		public long lastActive;
		public string email;
		public string kmsId;
		public bool facebookConnected;
		public string facebookAuthCode;
		public string facebookId;
		public string playerType;
		public Acquisition[] acquisition;
		public bool recordAnalytics;
		public string advertisingID;
		public string vendorID;

		public Player ()
		{
		}

		protected override void AddMappings()
		{
			// The base mappings are added first, then the player-specific keys.
			base.AddMappings();
			AddMapping ("country", () => country);
			// Keys are given explicitly and differ from field names, such as gamecenter_id for
			// gameCenterId. Renaming a field leaves its key unchanged, but editing a string
			// changes what is exchanged.
			AddMapping ("gamecenter_id", () => gameCenterId);
			AddMapping ("email_invalid", () => emailInvalid);
			AddMapping ("date_of_birth", () => dateOfBirth);
			AddMapping ("gender", () => gender);
			// Timestamp-like values use long, while dateOfBirth is an int.
			AddMapping ("facebook_auth_last_checked", () => facebookAuthLastChecked);
			AddMapping ("push_notification_token", () => pushNotificationToken);
			AddMapping ("status", () => status);
			AddMapping ("last_active", () => lastActive);
			AddMapping ("email", () => email);
			AddMapping ("kms_id", () => kmsId);
			AddMapping ("facebook_connected", () => facebookConnected);
			AddMapping ("facebook_auth_code", () => facebookAuthCode);
			AddMapping ("facebook_id", () => facebookId);
			AddMapping ("player_type", () => playerType);
			// This maps an array of Acquisition objects, each of which has its own key mappings.
			AddMapping ("acquisition", () => acquisition);
			AddMapping ("record_analytics", () => recordAnalytics);
			AddMapping ("advertising_id", () => advertisingID);
			AddMapping ("vendor_id", () => vendorID);
		}
		
		[Serializable]
		public class Acquisition : Evrario.ServerObjectBase
		{
			public string status;
			public string source;
			public string sourceHash;
			public string campaign;
			public string campaignHash;

			public Acquisition ()
			{
			}
			
			/// <summary>
			/// Unlike the document classes, this does not call base.AddMappings, so only these five
			/// keys are added.
			/// </summary>
			protected override void AddMappings()
			{
				AddMapping ("status", () => status);
				AddMapping ("source", () => source);
				AddMapping ("source_hash", () => sourceHash);
				AddMapping ("campaign", () => campaign);
				AddMapping ("campaign_hash", () => campaignHash);
			}
		}
	}
}
