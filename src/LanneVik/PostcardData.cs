/*
 * Server document describing a postcard: its id, name and location, the asset bundle URL, version
 * and string parameters, and a start and end period.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace LanneVik
{
	[Serializable]
	public class PostcardData : Evrario.ServerObjectDocument
	{
		public string postcardID;
		public string name;

		public string unityAssetBundleURL;
		public int unityAssetBundleVersion;
		
		public string location;

		public Dictionary<string, string> unityAssetBundleParameters;

		public long periodStart;
		public long periodEnd;

		public PostcardData ()
		{

		}
		
		protected override void AddMappings()
		{
			base.AddMappings();
			// Every mapping here passes false as a third argument, which Player and
			// ProductCategory do not. The id comes from the server's "object_id" key.
			AddMapping ("object_id", () => postcardID, false);
			AddMapping ("name", () => name, false);
			AddMapping ("start", () => periodStart, false);
			AddMapping ("end", () => periodEnd, false);
			AddMapping ("location", () => location, false);
			
			AddMapping ("unity_asset_bundle_url", () => unityAssetBundleURL, false);
			AddMapping ("unity_asset_bundle_version", () => unityAssetBundleVersion, false);
			AddMapping ("unity_asset_bundle_parameters", () => unityAssetBundleParameters, false);
			
		}
	}
}
