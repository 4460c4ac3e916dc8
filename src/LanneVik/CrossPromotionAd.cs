/*
 * Server document for one cross-promotion ad. After the base mappings, each field is registered
 * against a server key, all with init false.
 */
using System;

namespace LanneVik {
	using Core.Models;
	using Core.Commands;
	using Evrario.Utils;
	using Evrario;

	[Serializable]
	public class CrossPromotionAd : ServerObjectDocument {
		public string locationId;
		public string name;
		public int adIndex;
		public string videoUrl;
		public int loopCount;
		public string status;
		public string actionUrl;
		public string backupImageUrl;
		public long timer;

		protected override void AddMappings() {
			base.AddMappings();
			AddMapping("location_id", () => locationId, init: false);
			AddMapping("name", () => name, init: false);
			AddMapping("ad_index", () => adIndex, init: false);
			AddMapping("video_url", () => videoUrl, init: false);
			AddMapping("loop_count", () => loopCount, init: false);
			AddMapping("status", () => status, init: false);
			// The key actioned_url differs from the field name actionUrl. Keys are server names,
			// so they must stay unchanged when fields are renamed.
			AddMapping("actioned_url", () => actionUrl, init: false);
			AddMapping("backup_image_url", () => backupImageUrl, init: false);
			AddMapping("timer_ms", () => timer, init: false);
		}

	}
}
