/*
 * Loads one asset from an AssetBundle that is already loaded, asynchronously and by name. With an
 * empty name it takes the bundle's first asset name and strips the path and extension, so
 * "assets/ui/hero.prefab" becomes "hero". An optional Type narrows the load to that type.
 */
using System.IO;
using System;
using UnityEngine;
using NorraLio.AssetBundles;
using NorraLio.Processes;

namespace NorraLio.Processes {

    public partial class ActualBundleAssetLoadProcess : BundleAssetLoadProcess {
        AssetBundle mAssetBundle;
        string mAssetName;
        Type mType;

        public ActualBundleAssetLoadProcess(string assetBundleName_, string assetName_, Type type_ = null)
            : this(BundleManager.Instance.GetLoadedBundle(assetBundleName_), assetName_, type_) {
        }

        public ActualBundleAssetLoadProcess(AssetBundle assetBundle_, string assetName_, Type type_ = null) {
            if (string.IsNullOrEmpty(assetName_)) {
                mAssetName = assetBundle_.GetAllAssetNames()[0];
                mAssetName = Path.GetFileNameWithoutExtension(mAssetName);
            } else {
                mAssetName = assetName_;
            }

            mAssetBundle = assetBundle_;
            mType = type_;
        }

        public override void Start() {
            if (mType != null) {
                // mOperation is set before base.Start, so LoadProcess can apply the stored
                // priority and activation settings to it.
                mOperation = mAssetBundle.LoadAssetAsync(mAssetName, mType);
            } else {
                mOperation = mAssetBundle.LoadAssetAsync(mAssetName);
            }

            base.Start();
        }

        public override GameObject GetGameObjectFromAsset() {
            // Returns a new instance of the loaded prefab, not the asset itself.
            return GameObject.Instantiate(GetAsset<GameObject>());
        }
    }
}
