/*
 * Fluent list of scenes to load, each marked as either a build scene or a scene inside an asset
 * bundle; every Add method and FlushScenes return the same SceneInfo for chaining.
 */
using System.Collections.Generic;

namespace NorraLio.GameStateMachine
{
    public class SceneInfoItem
    {
        private string mSceneName;
        private bool mIsBundleScene;
        private string mBundleName;

        public SceneInfoItem(string sceneName_, bool isBundleScene_, string bundleName_)
        {
            mSceneName = sceneName_;
            mIsBundleScene = isBundleScene_;
            mBundleName = bundleName_;
        }

        public string SceneName { get { return mSceneName;} }
        public bool IsBundleScene { get { return mIsBundleScene; } }
        public string BundleName { get { return mBundleName;} }
    }

    public class SceneInfo
    {
        private List<SceneInfoItem> mScenes;

        public SceneInfo()
        {
            mScenes = new List<SceneInfoItem>();
        }

        /// <summary>
        /// Returns the live list, so changes made by callers show up in this SceneInfo.
        /// </summary>
        public List<SceneInfoItem> SceneInfos
        {
            get { return mScenes;}
        }

        public SceneInfo FlushScenes()
        {
            mScenes.Clear();
            return this;
        }

        public SceneInfo AddBuildScene(string sceneName_)
        { 
            // Build scenes carry no bundle name.
            mScenes.Add(new SceneInfoItem(sceneName_, false, null));
            return this;
        }

        /// <summary>
        /// The scene name may be left null, so an item can name only its bundle.
        /// </summary>
        public SceneInfo AddBundleScene(string bundleName_, string sceneName_=null)
        {
            mScenes.Add(new SceneInfoItem(sceneName_, true, bundleName_));
            return this;
        }
    }
}
