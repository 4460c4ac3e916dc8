/*
 * A component that tags a downloaded GameObject with a type id. AssetDownloadManager compares this
 * id with the requested assetType before it reports success.
 */
using Core.Utils;
using UnityEngine;

namespace Core.AssetDownload
{
    public class DownloadedAsset : BaseBehaviour
    {
        #region Public Members

        public string assetType { get { return m_assetTypeID; }}
        
        public bool IsAssetType(string assetType)
        {
            // string.Compare is case-sensitive and returns 0 only for equal strings; two nulls
            // also compare equal.
            return string.Compare(m_assetTypeID, assetType) == 0;
        }

        protected override void Start()
        {
            base.Start();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
        
        #endregion
        
        #region Inspector Settings
        
        /// <summary>
        /// Set per prefab in the inspector; it is "DEFAULT" unless overridden there.
        /// </summary>
        [SerializeField] private string m_assetTypeID = DEFAULT_ASSET_TYPE_ID;
        
        #endregion
        
        #region Private Members

        private const string DEFAULT_ASSET_TYPE_ID = "DEFAULT";
        #endregion
    }
}
