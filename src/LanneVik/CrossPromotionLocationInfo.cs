/*
 * Server document for a cross-promotion location. Its free-form customSettings table is read
 * through the GetIntParam extension.
 */
using System;
using System.Collections;

namespace LanneVik {
	using Core.Models;
	using Core.Commands;
	using Evrario.Utils;
	using Evrario;

	public static class CrossPromotionLocationExtension {
		/// <summary>
		/// Returns fallbackValue when the table is null, lacks the key, or holds null for it.
		/// Otherwise it unboxes the value to int, which throws for a boxed long or double. For
		/// example, with settings holding "x" as 5, "x" gives 5 and "y" gives fallbackValue.
		/// </summary>
		public static int GetIntParam(this CrossPromotionLocationInfo config, string param, int fallbackValue = 0) {
			if(config.customSettings != null && config.customSettings.ContainsKey(param))
				return 
					(config.customSettings[param] == null) 
					? fallbackValue 
					: (int)config.customSettings[param];
			return fallbackValue;
		}
	}

	[Serializable]
	public class CrossPromotionLocationInfo : ServerObjectDocument {
		public string name;
		public bool mute;
		public bool showAds;
		public bool dailyReset;
		public Hashtable customSettings;

		protected override void AddMappings() {
			base.AddMappings();
			AddMapping("name", () => name, init: false);
			AddMapping("mute", () => mute, init: false);
			AddMapping("show_ads", () => showAds, init: false);
			AddMapping("daily_reset", () => dailyReset, init: false);
			AddMapping("custom_settings", () => customSettings, init: false);
		}

	}
}
