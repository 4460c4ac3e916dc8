/*
 * Downloads asset bundles through Unity's WWW cache and keeps every loaded bundle in a table keyed
 * by URL plus version. A repeat request for the same key calls back at once from the table instead
 * of downloading. A fresh download runs as a coroutine that waits for the cache to be ready, times
 * the request and reports success or error through the caller's callbacks. The table is created
 * only in Init, so fetches and deletes rely on Init having run first.
 */
using System;
using System.Collections;
using Core.Utils;
using UnityEngine;

namespace Core.AssetDownload
{
    public class AssetDownloadManager : MonoSingleton<AssetDownloadManager> 
    {
        #region Public Members
        
        public AssetDownloadManager()
        {
            
        }

        protected override void Init()
        {
            m_bundleLookup = new Hashtable ();
        }
        
        /// <summary>
        /// On a table hit, success is called synchronously with whatever AssetFromAssetBundle
        /// returns, without the null and type checks that the download path applies.
        /// </summary>
        public void FetchAsset(string url, string assetType, float timeLimit, string assetName, Action<string, UnityEngine.Object> successCallback, Action<string> errorCallback, int version = 1)
        {
            string urlWithVersionNumber = URLWithVersionNumber (url, version);
            if (m_bundleLookup.ContainsKey (urlWithVersionNumber))
            {
                UnityEngine.Object asset = AssetFromAssetBundle ((AssetBundle)m_bundleLookup [urlWithVersionNumber], assetName);
                successCallback (url, asset);
                return;
            }
            StartCoroutine(DownloadAndCacheAsset(url, assetType, timeLimit, assetName, successCallback, errorCallback, version));
        }
        private IEnumerator DownloadAndCacheAsset(string bundleURL, string assetType, float timeLimit, string assetName, Action<string, UnityEngine.Object> successCallback, Action<string> errorCallback, int version)
        {
            // Waits one frame at a time until Unity's cache system can be used.
            while (!Caching.ready)
                yield return null;
        
            // Passing the version means a cached copy of the same URL and version is reused
            // instead of downloaded again. The using block disposes the WWW on every exit,
            // including the yield break below.
            using (WWW www = WWW.LoadFromCacheOrDownload(bundleURL, version))
            {
                // Unscaled time keeps the limit independent of Time.timeScale. For example, with
                // timeLimit 5 a request that takes 6 seconds goes to errorCallback.
                float timeBefore = Time.unscaledTime;
                yield return www;
                float timeElapsed = Time.unscaledTime - timeBefore;
                
                if (www.error != null) 
                {
                    errorCallback (bundleURL);
                }
                else 
                {
                    var assetBundle = www.assetBundle;
                    // The bundle is stored before the time and asset checks run. After a slow
                    // download that reported an error, the next FetchAsset for the same URL and
                    // version hits the table and succeeds immediately.
                    m_bundleLookup[URLWithVersionNumber(bundleURL, version)] = assetBundle;

                    // The comparison is strict, so an elapsed time exactly equal to timeLimit
                    // counts as a failure.
                    if (timeElapsed < timeLimit)
                    {
                        var asset = AssetFromAssetBundle(assetBundle, assetName);
                        if(asset == null)
                        {
                            errorCallback(bundleURL);
                        }
                        else
                        {
                            // Only GameObject assets are checked against assetType, through their
                            // DownloadedAsset component; any other asset type passes straight to
                            // success.
                            if (asset is GameObject)
                            {
                                GameObject assetObject =  asset as GameObject;
                                var downloadedAsset = assetObject.GetComponent<DownloadedAsset>();
                                if (!downloadedAsset.IsAssetType(assetType))
                                {
                                    errorCallback(bundleURL);
                                    // Ends the coroutine so that success is not also reported for
                                    // the mismatched asset.
                                    yield break;    
                                }
                            }
                            successCallback (bundleURL, asset);
                        }
                    }
                    else
                    {
                        errorCallback (bundleURL);
                    }
                }
            }
        }
        
        private UnityEngine.Object AssetFromAssetBundle(AssetBundle bundle, string assetName)
        {
            // An empty name selects the bundle's main asset; any other name is loaded by that
            // name.
            if (assetName == string.Empty)
            {
                return bundle.mainAsset;
            }
            else
            {
                return bundle.LoadAsset(assetName);
            }
        }
        
        /// <summary>
        /// Follows the same cache and download rules as FetchAsset, but hands back the whole bundle
        /// and does no asset or type check.
        /// </summary>
        public void FetchAssetBundle(string url, float timeLimit, Action<string, AssetBundle> successCallback, Action<string> errorCallback, int version = 1)
        {
            string urlWithVersionNumber = URLWithVersionNumber (url, version);
            if (m_bundleLookup.ContainsKey (urlWithVersionNumber))
            {
                successCallback (url, (AssetBundle)m_bundleLookup [urlWithVersionNumber]);
                return;
            }
            StartCoroutine(DownloadAndCacheAssetBundle(url, timeLimit, successCallback, errorCallback, version));
        }
        private IEnumerator DownloadAndCacheAssetBundle(string bundleURL, float timeLimit, Action<string, AssetBundle> successCallback, Action<string> errorCallback, int version)
        {
            while (!Caching.ready)
                yield return null;
        
            using (WWW www = WWW.LoadFromCacheOrDownload(bundleURL, version))
            {
                float timeBefore = Time.unscaledTime;
                yield return www;
                float timeElapsed = Time.unscaledTime - timeBefore;
                
                if (www.error != null) 
                {
                    errorCallback (bundleURL);
                }
                else 
                {
                    var assetBundle = www.assetBundle;
                    m_bundleLookup[URLWithVersionNumber(bundleURL, version)] = assetBundle;

                    // The same strict time limit applies, and the bundle is already in the table
                    // even when this branch reports an error.
                    if (timeElapsed < timeLimit)
                    {
                        successCallback (bundleURL, assetBundle);
                    }
                    else
                    {
                        errorCallback (bundleURL);
                    }
                }
            }
        }

        /// <summary>
        /// For example, "bundles/a" at version 2 becomes "bundles/a:VERSION-2", so each version of
        /// one URL is a separate table entry.
        /// </summary>
        private string URLWithVersionNumber(string url, int version)
        {
            return url + VERSION_EXTENSION + version;
        }

        /// <summary>
        /// Unload(true) also unloads the objects already loaded from the bundle. The method returns
        /// false and does nothing when the key is absent.
        /// </summary>
        public bool DeleteAssetBundle(string url, int version = 1)
        {
            string urlWithVersionNumber = URLWithVersionNumber (url, version);
            if (m_bundleLookup.ContainsKey (urlWithVersionNumber))
            {
                var bundle = (AssetBundle) m_bundleLookup [urlWithVersionNumber];
                bundle.Unload(true);
                m_bundleLookup.Remove(urlWithVersionNumber);
                
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Scans the whole table for the bundle and keeps the last matching key. The bundle is
        /// unloaded even when it is not in the table, in which case the method returns false.
        /// </summary>
        public bool DeleteAssetBundle(AssetBundle bundle)
        {
            string urlWithVersionNumber = null;
            foreach (DictionaryEntry kvp in m_bundleLookup)
            {
                if ((AssetBundle) kvp.Value == bundle)
                {
                    urlWithVersionNumber = (string)kvp.Key;
                }
            }
            bundle.Unload (true);
     
            if (urlWithVersionNumber != null)
            {
                m_bundleLookup.Remove(urlWithVersionNumber);
                return true;
            }

            return false;
        }

        #endregion
        
        #region Private Members

        private const string VERSION_EXTENSION = ":VERSION-";

        /// <summary>
        /// Maps keys built by URLWithVersionNumber to loaded AssetBundle objects.
        /// </summary>
        private Hashtable m_bundleLookup;

        #endregion
    }
}
