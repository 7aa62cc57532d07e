/*
 * Registers the asset bundle manifest once it finishes loading. Update runs the base load step,
 * then stores the loaded manifest in AssetBundleManager.AssetBundleManifestObject.
 */
using UnityEngine;

namespace AssetBundles
{
	public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
	{
		public AssetBundleLoadManifestOperation (string bundleName, string assetName, System.Type type)
			: base(bundleName, assetName, type)
		{
		}


        public override bool Update()
		{
            base.Update();

            // Returns false once the request is done and true while the load is still pending.
            if (m_Request != null && m_Request.isDone)
			{
                AssetBundleManager.AssetBundleManifestObject = GetAsset<AssetBundleManifest>();
                return false;
			}
			else
                return true;
		}
	}
}
