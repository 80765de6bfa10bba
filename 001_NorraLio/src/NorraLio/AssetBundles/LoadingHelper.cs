using UnityEngine;
using UnityEngine.SceneManagement;

namespace NorraLio.AssetBundles
{
    public class LoadingHelper
    {
        /// <summary>
        /// Returns null if the bundle is not loaded.
        /// </summary>
        public static AssetBundleRequest CreateLoadAssetReq(string bundleName_, string assetName_)
        {
            AssetBundle bundle = BundleManager.Instance.GetLoadedBundle(bundleName_);

            if (bundle != null)
            {
                return bundle.LoadAssetAsync(assetName_);
            }

            return null;
        }

        public static void LoadMultipleScenesAdditive(string[] scenes_)
        {
            Scene activeScene = SceneManager.GetActiveScene();
            AsyncOperation[] asyncOps = new AsyncOperation[scenes_.Length];

            for (int i = 0; i < scenes_.Length; i++)
            {
                asyncOps[i] = SceneManager.LoadSceneAsync(scenes_[i], LoadSceneMode.Additive);
                // The scenes load and activate as soon as they are ready.
                asyncOps[i].allowSceneActivation = true;
            }

            // The active scene is unloaded after the new scenes have been queued for loading.
            SceneManager.UnloadSceneAsync(activeScene);
        }
    }
}
