/*
 * Loads a scene that comes from a loaded AssetBundle. The bundle is used only to find the scene
 * name: with an empty name, the first scene path's file name is used, so
 * "assets/scenes/level1.unity" becomes "level1". Loading then goes by name through SceneManager.
 */
using NorraLio.AssetBundles;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace NorraLio.Processes
{
    public class ActualBundleSceneLoadProcess : SceneLoadProcess
    {
        public ActualBundleSceneLoadProcess(string assetBundleName_, string sceneName_, LoadSceneMode mode_ = LoadSceneMode.Single)
            : this(BundleManager.Instance.GetLoadedBundle(assetBundleName_), sceneName_, mode_)
        {
        }

        public ActualBundleSceneLoadProcess(AssetBundle assetBundle_, string sceneName_, LoadSceneMode mode_ = LoadSceneMode.Single)
        {
            if (string.IsNullOrEmpty(sceneName_))
            {
                mSceneName = assetBundle_.GetAllScenePaths() [0];
                mSceneName = Path.GetFileNameWithoutExtension(mSceneName);
            }
            else
            {
                mSceneName = sceneName_;
            }

            mMode = mode_;
        }

        public override void Start()
        {
            // Works by name because the bundle holding the scene is already loaded.
            mOperation = SceneManager.LoadSceneAsync(mSceneName, mMode);
            base.Start();
        }
    }
}
