using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Core.Utils;
using Evrario.Utils;

namespace Evrario
{
    /// <summary>
    /// The client of the game server. Requests wait in a queue and go out one at a time over HTTP
    /// to BaseUrl + endpoint [/uriObject] [/action]. A GET sends its data as ?data=JSON, a POST or
    /// PUT as a JSON body; the answer is {"hits", "order", "helpers"} or {"error"}.
    /// GET answers are cached (in memory, and on disk when the request says cacheToDisk); a cached
    /// answer goes to the cache callback before the request is sent.
    /// </summary>
    public class Server : MonoSingleton<Server>
    {
        #region Settings

        /// <summary>
        /// Where the game server listens; from IDLE_FISHING_SERVER_URL, else this machine.
        /// </summary>
        public static string BaseUrl { get; set; } = Environment.GetEnvironmentVariable("IDLE_FISHING_SERVER_URL") ?? "http://127.0.0.1:8080/";

        const string AUTH_FILE = "evrario_auth_player_id";
        const string CACHE_FOLDER = "evrario_cache";
        const float CREATE_PLAYER_RETRY_SECONDS = 5f;

        #endregion

        private class QueuedRequest
        {
            public Request request;
            public QueueCallbacks callbacks;
            public long cacheTimeOut;
            public WWW www;
        }

        private AuthDetails m_authDetails = new AuthDetails();
        private List<QueuedRequest> m_queue = new List<QueuedRequest>();
        /// <summary>
        /// Request hash to {"time": epoch ms, "response": answer}, as the disk files hold it.
        /// </summary>
        private Dictionary<string, Hashtable> m_cache = new Dictionary<string, Hashtable>();
        private bool m_paused;

        public AuthDetails AuthDetails { get { return m_authDetails; } }

        #region Initialize

        /// <summary>
        /// Loads the player id saved by an earlier run; at the first start the player is created,
        /// by the first request in the queue, so that every request made after its answer has the
        /// player.
        /// </summary>
        protected override void Init()
        {
            string path = Path.Combine(Application.persistentDataPath, AUTH_FILE);
            if (File.Exists(path))
            {
                m_authDetails.authPlayerId = File.ReadAllText(path);
            }
            else
            {
                CreatePlayer();
            }
        }

        protected override void Start()
        {
            base.Start();
            StartCoroutine(SendRequests());
        }

        private void CreatePlayer()
        {
            SysaLia.Users.CreateUser(CultureInfo.CurrentCulture.Name, error => StartCoroutine(CreatePlayerLater()), PlayerCreated);
        }

        private IEnumerator CreatePlayerLater()
        {
            yield return new WaitForSeconds(CREATE_PLAYER_RETRY_SECONDS);
            CreatePlayer();
        }

        /// <summary>
        /// Keeps the new player's id for every later request and run, then tells the managers,
        /// whose earlier requests could only use the cache.
        /// </summary>
        private void PlayerCreated(ResponseObjectHandler handler)
        {
            LanneVik.Player player = handler.GetHitFromIndex<LanneVik.Player>(0);
            m_authDetails.authPlayerId = player.objectID;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, AUTH_FILE), player.objectID);
            EvrarioEvents.SendNewPlayerEvent(player);
        }

        #endregion

        #region Queue

        /// <summary>
        /// Milliseconds between local time and UTC.
        /// </summary>
        public long GetUTCOffset()
        {
            return (long)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMilliseconds;
        }

        /// <summary>
        /// Queues the request. A request of a group (not null or empty) replaces any request of
        /// that group still waiting. cacheTimeOut is in milliseconds; 0 lets a cached answer
        /// be used however old it is.
        /// </summary>
        public void QueueRequest(Request request, string requestGroup, Action<Hashtable> errorCallback, Action<ResponseObjectHandler> successCallback, Action<ResponseObjectHandler> cacheCallback = null, long cacheTimeOut = 0)
        {
            if (!string.IsNullOrEmpty(requestGroup))
            {
                m_queue.RemoveAll(queued => queued.callbacks.group == requestGroup);
            }

            if (string.IsNullOrEmpty(request.requestHash))
            {
                request.requestHash = GetHash(request);
            }

            QueuedRequest item = new QueuedRequest();
            item.request = request;
            item.cacheTimeOut = cacheTimeOut;
            item.callbacks = new QueueCallbacks();
            item.callbacks.error = errorCallback;
            item.callbacks.finished = successCallback;
            item.callbacks.cache = cacheCallback;
            item.callbacks.group = requestGroup;
            m_queue.Add(item);
            if (m_paused)
            {
                SendNow(item);
            }
        }

        /// <summary>
        /// No frame runs while the app is in the background, so the requests waiting then, or
        /// queued then (the cloud save), go out at once; their answers are handled on coming back.
        /// </summary>
        private void OnApplicationPause(bool paused)
        {
            m_paused = paused;
            if (paused)
            {
                m_queue.ForEach(SendNow);
            }
        }

        private void SendNow(QueuedRequest item)
        {
            if (item.www == null && !item.request.onlyUseCache && Application.internetReachability != NetworkReachability.NotReachable)
            {
                item.www = CreateWWW(item.request);
            }
        }

        /// <summary>
        /// For each request in turn: the cached answer to the cache callback, then (unless the
        /// request may only use the cache, or the device is offline) the server's answer to the
        /// success or error callback. A request that is not sent and had no cached answer fails.
        /// </summary>
        private IEnumerator SendRequests()
        {
            while (true)
            {
                if (m_queue.Count == 0)
                {
                    yield return null;
                    continue;
                }

                QueuedRequest item = m_queue[0];
                m_queue.RemoveAt(0);
                Request request = item.request;
                QueueCallbacks callbacks = item.callbacks;

                Hashtable cached = ReadCache(request, item.cacheTimeOut);
                if (cached != null && callbacks.cache != null)
                {
                    Answer(callbacks.cache, new ResponseObjectHandler(cached));
                }

                if (request.onlyUseCache || Application.internetReachability == NetworkReachability.NotReachable)
                {
                    if (cached == null || callbacks.cache == null)
                    {
                        Answer(callbacks.error, Error(request.onlyUseCache ? "only_use_cache" : "not_reachable"));
                    }
                    continue;
                }

                using (WWW www = item.www ?? CreateWWW(request))
                {
                    yield return www;

                    Hashtable response = string.IsNullOrEmpty(www.text) ? null : JSON.JsonDecode(www.text) as Hashtable;
                    if (response != null && response.ContainsKey("error"))
                    {
                        Answer(callbacks.error, response);
                    }
                    else if (response == null || !string.IsNullOrEmpty(www.error))
                    {
                        Answer(callbacks.error, Error(www.error));
                    }
                    else
                    {
                        WriteCache(request, response);
                        Answer(callbacks.finished, new ResponseObjectHandler(response));
                    }
                }
            }
        }

        /// <summary>
        /// A failing callback is logged (as Unity logs a script's exception) and does not stop the
        /// queue.
        /// </summary>
        private static void Answer<T>(Action<T> callback, T answer)
        {
            try
            {
                if (callback != null)
                {
                    callback(answer);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static Hashtable Error(string message)
        {
            Hashtable error = new Hashtable();
            error["message"] = message;
            Hashtable table = new Hashtable();
            table["error"] = error;
            return table;
        }

        #endregion

        #region HTTP

        private WWW CreateWWW(Request request)
        {
            string url = BaseUrl.TrimEnd('/') + "/" + request.endpoint;
            if (!string.IsNullOrEmpty(request.uriObject))
            {
                url += "/" + Uri.EscapeDataString(request.uriObject);
            }
            if (!string.IsNullOrEmpty(request.action))
            {
                url += "/" + request.action;
            }

            Hashtable payload = request.requestData.GenerateHashTable();
            Hashtable auth = new Hashtable();
            auth["player_id"] = m_authDetails.authPlayerId;
            payload["auth"] = auth;
            payload["utc_offset"] = request.utcOffset;
            if (request.unAuthPayload != null)
            {
                payload["unauth_payload"] = request.unAuthPayload;
            }
            string json = JSON.JsonEncode(payload);

            Dictionary<string, string> headers = new Dictionary<string, string>();
            if (request.method == "GET")
            {
                return new WWW(url + "?data=" + Uri.EscapeDataString(json), null, headers);
            }

            headers["Content-Type"] = "application/json";
            if (request.method != "POST")
            {
                headers["X-HTTP-Method-Override"] = request.method;
            }
            return new WWW(url, Encoding.UTF8.GetBytes(json), headers);
        }

        #endregion

        #region Cache

        /// <summary>
        /// Method, address, args (keys sorted) and player: the same question asked again.
        /// </summary>
        private string GetHash(Request request)
        {
            List<string> keys = new List<string>();
            foreach (object key in request.requestData.args.Keys)
            {
                keys.Add(key.ToString());
            }
            keys.Sort(StringComparer.Ordinal);

            StringBuilder text = new StringBuilder();
            text.Append(request.method).Append('|').Append(request.endpoint).Append('|').Append(request.uriObject).Append('|').Append(request.action).Append('|').Append(m_authDetails.authPlayerId);
            foreach (string key in keys)
            {
                text.Append('|').Append(key).Append('=').Append(JSON.JsonEncode(request.requestData.args[key]));
            }
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text.ToString())));
        }

        private string GetCachePath(string hash)
        {
            return Path.Combine(Application.persistentDataPath, CACHE_FOLDER, hash + ".json");
        }

        private Hashtable ReadCache(Request request, long cacheTimeOut)
        {
            Hashtable entry;
            if (!m_cache.TryGetValue(request.requestHash, out entry) && request.cacheToDisk && File.Exists(GetCachePath(request.requestHash)))
            {
                entry = JSON.JsonDecode(File.ReadAllText(GetCachePath(request.requestHash))) as Hashtable;
                m_cache[request.requestHash] = entry;
            }

            if (entry == null)
            {
                return null;
            }

            long time = Convert.ToInt64(entry["time"]);
            if (cacheTimeOut > 0 && Date.GetEpochTimeMills() - time > cacheTimeOut)
            {
                return null;
            }

            request.cachedTimestamp = time;
            return entry["response"] as Hashtable;
        }

        /// <summary>
        /// Only GET answers are kept: a POST or PUT changes the server and is never answered twice.
        /// </summary>
        private void WriteCache(Request request, Hashtable response)
        {
            if (request.method != "GET")
            {
                return;
            }

            Hashtable entry = new Hashtable();
            entry["time"] = Date.GetEpochTimeMills();
            entry["response"] = response;
            m_cache[request.requestHash] = entry;

            if (request.cacheToDisk)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(GetCachePath(request.requestHash)));
                File.WriteAllText(GetCachePath(request.requestHash), JSON.JsonEncode(entry));
            }
        }

        #endregion
    }
}
