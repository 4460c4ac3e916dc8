/*
 * Queues a GET request to the upgrades endpoint. The request is cached to disk and matched against
 * the given cache search, with its arguments, request group and cache timeout taken from the
 * options.
 */
using System.Collections;
using Core.Utils;
using Evrario;

namespace SysaLia
{
    public static class Upgrades
    {
        public static void GetUpgrades(BaseOptions options, CacheSearchCriteria cacheSearch, System.Action<Hashtable> errorCallback, System.Action<ResponseObjectHandler> successCallback, System.Action<ResponseObjectHandler> cacheCallback)
        {
            var request = new Request()
            {
                method = "GET",
                endpoint = "upgrades",
                cacheToDisk = true,
                hitCacheSearch = cacheSearch
            };

            // The options write their arguments into the request before it is queued.
            options.UpdateArgs(request.requestData.args);

            MonoSingleton<Server>.Instance.QueueRequest(request, options.requestGroupId, errorCallback, successCallback, cacheCallback, options.cacheTimeOut);
        }
    }
}
