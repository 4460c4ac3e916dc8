/*
 * Returns an identifier kept in save data under "vendor_id", creating and storing an MD5 hash on
 * the first call.
 */
using System;
using Core.Utils;
using UnityEngine;

namespace Core.Utils
{
	public static class VendorId
	{
		public static string get()
		{
			var result = SaveDataManager.GetString("vendor_id", null);
			
			
			if (result == null)
			{
				// With no device ID, hashes epoch milliseconds plus a random value.
				if (SystemInfo.deviceUniqueIdentifier == "n/a") {
					float rand = UnityEngine.Random.value;
					result = "com.ellavio.idlefishing:" + (Date.GetEpochTimeMills() + rand.ToString()).CalculateMD5Hash();
				} else {
					result = SystemInfo.deviceUniqueIdentifier.CalculateMD5Hash();
				}
				SaveDataManager.SetString("vendor_id", result);
			}
			return result;
		}
	}
}
