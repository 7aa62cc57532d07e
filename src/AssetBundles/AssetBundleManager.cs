using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// Keeps the loaded bundles by name and drives the asset operations in progress (from its
	/// Update). Bundles are opened from BaseDownloadingURL + name.
	/// </summary>
	public class AssetBundleManager : MonoBehaviour
	{
		const string ManifestBundleName = "AssetBundles";

		static AssetBundleManager s_Instance;
		static Dictionary<string, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<string, LoadedAssetBundle> ();
		static Dictionary<string, string> m_DownloadingErrors = new Dictionary<string, string> ();
		static List<AssetBundleLoadOperation> m_InProgressOperations = new List<AssetBundleLoadOperation> ();

		public static string BaseDownloadingURL
		{
			get; set;
		}

		/// <summary>
		/// The manifest of the bundles (dependencies); null when the bundle set has none.
		/// </summary>
		public static AssetBundleManifest AssetBundleManifestObject
		{
			get; set;
		}

		/// <summary>
		/// Creates the manager object and starts loading the manifest.
		/// </summary>
		public static AssetBundleLoadManifestOperation Initialize ()
		{
			EnsureInstance ();
			LoadAssetBundle (ManifestBundleName);
			AssetBundleLoadManifestOperation operation = new AssetBundleLoadManifestOperation (ManifestBundleName, "AssetBundleManifest", typeof(AssetBundleManifest));
			m_InProgressOperations.Add (operation);
			return operation;
		}

		static void EnsureInstance ()
		{
			if (s_Instance == null)
			{
				GameObject go = new GameObject ("AssetBundleManager");
				DontDestroyOnLoad (go);
				s_Instance = go.AddComponent<AssetBundleManager> ();
			}
		}

		/// <summary>
		/// Opens the bundle (and its dependencies) or counts one more reference to it.
		/// </summary>
		public static void LoadAssetBundle (string assetBundleName)
		{
			LoadedAssetBundle loaded;
			if (m_LoadedAssetBundles.TryGetValue (assetBundleName, out loaded))
			{
				loaded.m_ReferencedCount++;
				return;
			}
			m_DownloadingErrors.Remove (assetBundleName);
			string url = string.IsNullOrEmpty (BaseDownloadingURL) ? assetBundleName : BaseDownloadingURL.TrimEnd ('/') + "/" + assetBundleName;
			AssetBundle bundle = AssetBundle.LoadFromFile (url);
			if (bundle == null)
			{
				m_DownloadingErrors[assetBundleName] = string.Format ("Failed to load bundle {0} from {1}", assetBundleName, url);
				return;
			}
			m_LoadedAssetBundles[assetBundleName] = new LoadedAssetBundle (bundle);

			if (AssetBundleManifestObject != null)
			{
				foreach (string dependency in AssetBundleManifestObject.GetAllDependencies (assetBundleName))
					LoadAssetBundle (dependency);
			}
		}

		/// <summary>
		/// Null while not loaded; error is set when the load failed.
		/// </summary>
		public static LoadedAssetBundle GetLoadedAssetBundle (string assetBundleName, out string error)
		{
			if (m_DownloadingErrors.TryGetValue (assetBundleName, out error))
				return null;
			LoadedAssetBundle bundle;
			m_LoadedAssetBundles.TryGetValue (assetBundleName, out bundle);
			return bundle;
		}

		public static AssetBundleLoadAssetOperation LoadAssetAsync (string assetBundleName, string assetName, System.Type type)
		{
			EnsureInstance ();
			LoadAssetBundle (assetBundleName);
			AssetBundleLoadAssetOperation operation = new AssetBundleLoadAssetOperationFull (assetBundleName, assetName, type);
			operation.Update ();
			m_InProgressOperations.Add (operation);
			return operation;
		}

		void Update ()
		{
			for (int i = 0; i < m_InProgressOperations.Count;)
			{
				if (!m_InProgressOperations[i].Update ())
					m_InProgressOperations.RemoveAt (i);
				else
					i++;
			}
		}
	}
}
