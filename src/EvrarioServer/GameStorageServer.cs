using System.Collections;
using Core.Utils;
using Evrario;
using LanneVik;

namespace EvrarioServer
{
    /// <summary>
    /// The player's cloud save: the saved data of the buckets that allow cloud save, sent as the
    /// player's GameStorage (PUT storage) and fetched back (GET storage, never cached).
    /// </summary>
    public static class GameStorageServer
    {
        public const string STORAGE_KEY = "cloud_save";

        public static void SetGameStorage(Hashtable data)
        {
            GameStorage storage = new GameStorage() { data = data, storageKey = STORAGE_KEY };
            Request request = new Request() { method = "PUT", endpoint = "storage" };
            request.requestData.args = storage.GenerateHashTable();
            MonoSingleton<Server>.Instance.QueueRequest(request, "storage_put", null, null);
        }

        /// <summary>The player's storage, or null when it could not be fetched.</summary>
        public static void GetGameStorage(System.Action<GameStorage> callback)
        {
            Request request = new Request() { method = "GET", endpoint = "storage" };
            MonoSingleton<Server>.Instance.QueueRequest(request, "storage", error => callback(null), handler => callback(handler.GetHitFromIndex<GameStorage>(0)));
        }
    }
}
