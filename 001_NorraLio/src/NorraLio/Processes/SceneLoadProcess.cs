/*
 * Holds the scene name and load mode that scene-loading subclasses fill in and pass to
 * SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace NorraLio.Processes
{
	public abstract class SceneLoadProcess : LoadProcess
	{
		protected string mSceneName;
		protected LoadSceneMode mMode;
	}
}
