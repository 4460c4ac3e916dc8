/*
 * Holds the data for a server request: the endpoint, method, payload and cache options. Only the
 * plain fields are serialized. RequestData converts its uri, args and time to and from a Hashtable
 * and to JSON.
 */
using System;
using Core.Models;
using Core.Serializables;
using Core.Commands;

namespace Evrario {
	using Core.Models;
	using Core.Commands;
	using Core.Utils;
	using System.Collections;

	[Serializable]
	public class Request {
		public string endpoint;
		public RequestData requestData = new RequestData();
		public string uriObject;
		public string action;
		public string method = "GET";
		public string requestHash;
		public long utcOffset;

		/// <summary>
		/// Fields marked NonSerialized are left out of serialized copies, so they keep only their
		/// default values after deserialization.
		/// </summary>
		[NonSerialized] public string[] cacheObjectIDs;

		[NonSerialized] public CacheSearchCriteria hitCacheSearch;
		[NonSerialized] public CacheSearchCriteria[] helperCacheSearch;

		[NonSerialized] public bool requireCacheDependencies = true;
		[NonSerialized] public bool cacheToDisk;
		[NonSerialized] public bool doHeadRequest;
		[NonSerialized] public long cachedTimestamp;
		[NonSerialized] public bool retryRequestFromDisk;
		[NonSerialized] public bool onlyUseCache;
		[NonSerialized] public bool ignoreFrozenRequestsFlag;

		[NonSerialized] public Hashtable unAuthPayload;

		/// <summary>
		/// Reads the offset and player id from the Server singleton, so a Request can only be built
		/// once that singleton is available. With a null or empty player id, onlyUseCache starts
		/// true.
		/// </summary>
		public Request() {
			this.utcOffset = MonoSingleton<Server>.Instance.GetUTCOffset();
			onlyUseCache = string.IsNullOrEmpty(MonoSingleton<Server>.Instance.AuthDetails.authPlayerId);
		}
	}

	[Serializable]
	public class RequestData {
		public string uri;
		public Hashtable args = new Hashtable();
		/// <summary>
		/// Stamped in epoch milliseconds when this object is created, not when it is sent.
		/// </summary>
		public long time = Date.GetEpochTimeMills();

		public Hashtable GenerateHashTable() {
			Hashtable newTable = new Hashtable();
			newTable.Add("args", args);
			newTable.Add("time", time);
			newTable.Add("uri", uri);
			return newTable;
		}

		public void FromHashtable(Hashtable table) {
			// The as-cast gives null instead of throwing when the stored value is missing or not a
			// Hashtable.
			args = table["args"] as Hashtable;
			// The unboxing cast needs an exact boxed long. An int, another numeric type or a
			// missing key throws here.
			time = (long)table["time"];
			uri = (string)table["uri"];
		}

		public string GetJson() {
			return JSON.JsonEncode(GenerateHashTable());
		}

	}

	public class AuthPayload
	{
		public string install_id;
		public string game_id;
		public string game_edition_id;
		public string game_edition_version;
		public string request_data;
	}

}
