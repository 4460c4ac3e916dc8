// Stand-in for the game's server: answers the client's endpoints on 127.0.0.1 from data/*.json and keeps what the client writes in a state file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>
    /// URL = base + endpoint [/uriObject] [/action]. A GET carries ?data=JSON, a POST or PUT a JSON
    /// body (PUT as POST with X-HTTP-Method-Override); both hold {"args", "auth": {"player_id"},
    /// "unauth_payload"}. Answers: {"hits": {id: doc}, "order": [ids], "helpers": {Type: doc}}, or
    /// a status with {"error": {"code", "message"}}.
    /// Endpoints: users (create, get, update, facebook-authenticate); bank, inventory and storage
    /// (the caller's own document, made from the first document of ENDPOINT.json; a write merges
    /// into it);
    /// mutations (POST: adds "bank" and "inventory" deltas); bundles/NAME (the bytes of
    /// data/bundles/NAME); any other endpoint: GET answers data/ENDPOINT.json plus the documents
    /// written to it, POST adds a document (args), PUT ENDPOINT/ID updates one.
    /// </summary>
    public static class GameServerHost
    {
        private static readonly object s_lock = new object();
        private static HttpListener s_listener;
        private static string s_dataFolder;
        private static Dictionary<string, List<JsonObject>> s_collections;
        private static HashSet<string> s_written;
        private static string s_stateFile;

        /// <summary>
        /// data/ beside the program, where the build copies it.
        /// </summary>
        public static string DefaultDataFolder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "GameServer", "data"); }
        }

        #region Start and Stop

        /// <summary>
        /// Starts the server on 127.0.0.1; port 0 picks a free port. What the client writes is kept
        /// in stateFile, loaded here when it exists (without one, the server starts with nothing
        /// written). Returns the base URL, "http://127.0.0.1:PORT/".
        /// </summary>
        public static string Start(string dataFolder = null, int port = 0, string stateFile = null)
        {
            Stop();

            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            string baseUrl = "http://127.0.0.1:" + port + "/";
            s_dataFolder = dataFolder ?? DefaultDataFolder;
            s_collections = new Dictionary<string, List<JsonObject>>();
            s_stateFile = stateFile;
            if (stateFile != null && File.Exists(stateFile))
            {
                foreach (KeyValuePair<string, JsonNode> collection in JsonNode.Parse(File.ReadAllText(stateFile)).AsObject())
                {
                    s_collections[collection.Key] = collection.Value.AsArray().Select(node => node.DeepClone().AsObject()).ToList();
                }
            }
            s_written = new HashSet<string>(s_collections.Keys);
            s_listener = new HttpListener();
            s_listener.Prefixes.Add(baseUrl);
            s_listener.Start();

            HttpListener listener = s_listener;
            Task.Run(() => Listen(listener));
            return baseUrl;
        }

        public static void Stop()
        {
            if (s_listener != null)
            {
                s_listener.Close();
                s_listener = null;
            }
        }

        private static async Task Listen(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        #endregion

        #region Requests

        private class ServerError : Exception
        {
            public int status;
            public ServerError(int status, string message) : base(message) { this.status = status; }
        }

        private static void Handle(HttpListenerContext context)
        {
            int status = 200;
            byte[] body;
            string contentType = "application/json";
            try
            {
                string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
                if (path[0] == "bundles" && path.Length == 2)
                {
                    string file = Path.Combine(s_dataFolder, "bundles", Path.GetFileName(path[1]));
                    if (!File.Exists(file))
                    {
                        throw new ServerError(404, "no bundle " + path[1]);
                    }
                    body = File.ReadAllBytes(file);
                    contentType = "application/octet-stream";
                }
                else
                {
                    string method = context.Request.Headers["X-HTTP-Method-Override"] ?? context.Request.HttpMethod;
                    string json = method == "GET" ? context.Request.QueryString["data"] : new StreamReader(context.Request.InputStream).ReadToEnd();
                    JsonObject payload = string.IsNullOrEmpty(json) ? new JsonObject() : JsonNode.Parse(json).AsObject();
                    lock (s_lock)
                    {
                        body = Encoding.UTF8.GetBytes(Route(method, path, payload).ToJsonString());
                        if (method != "GET")
                        {
                            SaveState(path[0] == "mutations" ? new[] { "bank", "inventory" } : new[] { path[0] });
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ServerError error = e as ServerError;
                status = error != null ? error.status : 500;
                JsonObject answer = new JsonObject { ["error"] = new JsonObject { ["code"] = status, ["message"] = e.Message } };
                body = Encoding.UTF8.GetBytes(answer.ToJsonString());
            }

            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private static JsonObject Route(string method, string[] path, JsonObject payload)
        {
            string endpoint = path[0];
            string uriObject = path.Length > 1 ? path[1] : null;
            JsonObject args = payload["args"] as JsonObject ?? new JsonObject();
            JsonObject unauth = payload["unauth_payload"] as JsonObject ?? new JsonObject();
            string playerId = (string)payload["auth"]?["player_id"];

            switch (endpoint)
            {
                case "users":
                    return Users(method, uriObject, args, unauth);
                case "bank":
                case "inventory":
                case "storage":
                    JsonObject own = GetPlayerDocument(endpoint, Player(playerId));
                    if (method != "GET")
                    {
                        args.Remove("_id");
                        Merge(own, args);
                    }
                    return Answer(new[] { own }, null);
                case "mutations":
                    return Mutate(Player(playerId), args);
            }

            List<JsonObject> documents = GetCollection(endpoint);
            if (method == "GET")
            {
                IEnumerable<JsonObject> found = documents.Where(doc => doc["player_id"] == null || (string)doc["player_id"] == playerId);
                if (uriObject != null)
                {
                    found = found.Where(doc => (string)doc["_id"] == uriObject);
                }
                if (!File.Exists(DataFile(endpoint)) && documents.Count == 0)
                {
                    throw new ServerError(404, "no data for " + endpoint);
                }
                return Answer(found, null);
            }

            JsonObject document;
            if (method == "POST" || uriObject == null)
            {
                document = new JsonObject { ["_id"] = NewId(), ["player_id"] = playerId };
                documents.Add(document);
            }
            else
            {
                document = Find(documents, uriObject);
            }
            Merge(document, args);
            return Answer(new[] { document }, null);
        }

        #endregion

        #region Users

        private static JsonObject Users(string method, string id, JsonObject args, JsonObject unauth)
        {
            List<JsonObject> players = GetCollection("users");
            JsonObject player;

            if (method == "POST" && id == "facebook-authenticate")
            {
                string facebookId = (string)unauth["facebook_id"];
                player = players.FirstOrDefault(p => facebookId != null && (string)p["facebook_id"] == facebookId) ?? Player((string)unauth["auth_player_id"]);
                player["facebook_id"] = facebookId;
                player["facebook_business_token"] = unauth["facebook_business_token"]?.DeepClone();
                player["facebook_connected"] = true;
            }
            else if (method == "POST")
            {
                player = new JsonObject { ["_id"] = NewId(), ["player_type"] = "guest_player", ["status"] = "active", ["record_analytics"] = true };
                Merge(player, unauth);
                players.Add(player);
            }
            else if (method == "PUT")
            {
                player = Player(id);
                JsonNode acquisition = args["acquisition"];
                args.Remove("acquisition");
                Merge(player, args);
                if (acquisition != null)
                {
                    JsonArray acquisitions = player["acquisition"] as JsonArray ?? new JsonArray();
                    acquisitions.Add(acquisition.DeepClone());
                    player["acquisition"] = acquisitions;
                }
            }
            else
            {
                JsonArray ids = args["player_ids"] as JsonArray;
                IEnumerable<string> wanted = ids != null && ids.Count > 0 ? ids.Select(node => (string)node) : new[] { Player(id)["_id"].GetValue<string>() };
                return Answer(wanted.Select(Player), null);
            }

            return Answer(new[] { player }, null);
        }

        private static JsonObject Player(string id)
        {
            JsonObject player = GetCollection("users").FirstOrDefault(p => id != null && (string)p["_id"] == id);
            if (player == null)
            {
                throw new ServerError(404, "no player " + id);
            }
            return player;
        }

        #endregion

        #region Bank and inventory

        /// <summary>
        /// The player's own bank or inventory, made on first use from the data file's first
        /// document.
        /// </summary>
        private static JsonObject GetPlayerDocument(string endpoint, JsonObject player)
        {
            string playerId = (string)player["_id"];
            List<JsonObject> documents = GetCollection(endpoint);
            JsonObject document = documents.FirstOrDefault(doc => (string)doc["player_id"] == playerId);
            if (document == null)
            {
                JsonObject template = documents.FirstOrDefault(doc => doc["player_id"] == null) ?? new JsonObject();
                document = template.DeepClone().AsObject();
                document["_id"] = endpoint + "_" + playerId;
                document["player_id"] = playerId;
                document["balances"] = document["balances"] ?? new JsonObject();
                documents.Add(document);
            }
            return document;
        }

        /// <summary>
        /// args {"bank": {currency: delta}, "inventory": {item: delta}, "current_mutation_index"}:
        /// adds the deltas; answers the mutation record, with the new Bank and Inventory as
        /// helpers.
        /// </summary>
        private static JsonObject Mutate(JsonObject player, JsonObject args)
        {
            JsonObject bank = GetPlayerDocument("bank", player);
            JsonObject inventory = GetPlayerDocument("inventory", player);
            AddBalances(bank, args["bank"] as JsonObject);
            AddBalances(inventory, args["inventory"] as JsonObject);

            JsonObject record = new JsonObject { ["_id"] = "mutations_" + player["_id"], ["player_id"] = player["_id"]?.DeepClone(), ["current_mutation_index"] = args["current_mutation_index"]?.DeepClone() };
            return Answer(new[] { record }, new JsonObject { ["Bank"] = bank.DeepClone(), ["Inventory"] = inventory.DeepClone() });
        }

        private static void AddBalances(JsonObject document, JsonObject deltas)
        {
            JsonObject balances = document["balances"].AsObject();
            foreach (KeyValuePair<string, JsonNode> delta in deltas ?? new JsonObject())
            {
                long balance = balances[delta.Key] != null ? balances[delta.Key].GetValue<long>() : 0;
                balances[delta.Key] = balance + delta.Value.GetValue<long>();
            }
        }

        #endregion

        #region Documents

        private static string DataFile(string endpoint)
        {
            return Path.Combine(s_dataFolder, Path.GetFileName(endpoint) + ".json");
        }

        /// <summary>
        /// The endpoint's documents: its data file as loaded at first use, plus what was written.
        /// </summary>
        private static List<JsonObject> GetCollection(string endpoint)
        {
            List<JsonObject> documents;
            if (!s_collections.TryGetValue(endpoint, out documents))
            {
                documents = new List<JsonObject>();
                if (File.Exists(DataFile(endpoint)))
                {
                    foreach (JsonNode node in JsonNode.Parse(File.ReadAllText(DataFile(endpoint))).AsArray())
                    {
                        documents.Add(node.AsObject());
                    }
                }
                s_collections[endpoint] = documents;
            }
            return documents;
        }

        /// <summary>Marks the endpoints as written and writes every written collection to the state file.</summary>
        private static void SaveState(IEnumerable<string> endpoints)
        {
            s_written.UnionWith(endpoints);
            if (s_stateFile != null)
            {
                JsonObject state = new JsonObject();
                foreach (string endpoint in s_written)
                {
                    state[endpoint] = new JsonArray(GetCollection(endpoint).Select(doc => (JsonNode)doc.DeepClone()).ToArray());
                }
                File.WriteAllText(s_stateFile, state.ToJsonString());
            }
        }

        private static JsonObject Find(List<JsonObject> documents, string id)
        {
            JsonObject document = documents.FirstOrDefault(doc => (string)doc["_id"] == id);
            if (document == null)
            {
                throw new ServerError(404, "no document " + id);
            }
            return document;
        }

        private static void Merge(JsonObject document, JsonObject values)
        {
            foreach (KeyValuePair<string, JsonNode> value in values)
            {
                document[value.Key] = value.Value?.DeepClone();
            }
        }

        private static string NewId()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 24);
        }

        private static JsonObject Answer(IEnumerable<JsonObject> documents, JsonObject helpers)
        {
            JsonObject hits = new JsonObject();
            JsonArray order = new JsonArray();
            foreach (JsonObject document in documents)
            {
                string id = (string)document["_id"];
                hits[id] = document.DeepClone();
                order.Add(id);
            }
            return new JsonObject { ["hits"] = hits, ["order"] = order, ["helpers"] = helpers ?? new JsonObject() };
        }

        #endregion
    }
}
