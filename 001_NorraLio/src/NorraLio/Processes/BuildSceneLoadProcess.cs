/*
 * Loads a scene listed in the build settings by name; the default is single mode, which replaces
 * the open scenes.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace NorraLio.Processes
{
	public class BuildSceneLoadProcess : SceneLoadProcess
	{
		public BuildSceneLoadProcess(string sceneName_, LoadSceneMode mode_ = LoadSceneMode.Single)
		{
			mSceneName = sceneName_;
			mMode = mode_;
		}
		public override void Start()
		{
			mOperation = SceneManager.LoadSceneAsync(mSceneName, mMode);
			base.Start();
		}
	}
}
