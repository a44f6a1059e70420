/*
 * Error codes, category tags and two helpers that format them into one Unity error line, such as
 * "[AssetBundle] ManifestFailedToDownload: message".
 */
using UnityEngine;

namespace Brimedor
{
	public enum ErrorCode
	{
		MissingBuilding,
		ManifestFailedToDownload,
		ClientNewerThanManifest,
		MissingReference,
	}

	public static class Categories
	{
		public const string VillageEntity = "VillageEntity";
		public const string AssetBundle = "AssetBundle";
	}

	public static class Log
	{
		public static void ErrorNullRef(string category, string name)
		{
			Debug.LogError(string.Format("[{0}] {1} is null", category, name));
		}

		public static void Error(string category, ErrorCode code, string message, Object context = null)
		{
			Debug.LogError(string.Format("[{0}] {1}: {2}", category, code, message));
		}
	}
}
