using System;
using Brimedor;
using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// The server's list of asset bundles: the bundles' version and the client version they need.
	/// </summary>
	public class CustomAssetBundleManifest
	{
		public int Version;
		public string ClientVersion;
	}

	public class AssetBundleService : ServiceSingleton<AssetBundleService>
	{
		/// <summary>
		/// What the server sends; null while it can't be reached.
		/// </summary>
		public CustomAssetBundleManifest Manifest;
		public int CachedVersion;
		public bool DownloadAssetBundles;

		public void LoadManifest(Action<bool, CustomAssetBundleManifest> onLoaded)
		{
			onLoaded(Manifest != null, Manifest);
		}

		public static bool IsClientUpToDate(CustomAssetBundleManifest manifest)
		{
			return new Version(Application.version) >= new Version(manifest.ClientVersion);
		}

		public static bool IsCacheUpToDate(CustomAssetBundleManifest manifest)
		{
			return Instance.CachedVersion == manifest.Version;
		}

		public static bool IsDownloadingAssetBundles()
		{
			return Instance.DownloadAssetBundles;
		}
	}
}
