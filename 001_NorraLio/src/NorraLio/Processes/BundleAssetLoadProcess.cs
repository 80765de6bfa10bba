/*
 * Contract for bundle asset loads: get the loaded asset by type or spawn it as a GameObject.
 */
using UnityEngine;

namespace NorraLio.Processes
{
	public abstract class BundleAssetLoadProcess : LoadProcess 
	{
		public abstract T GetAsset<T> () where T : Object;
		public abstract GameObject GetGameObjectFromAsset ();
	}
}
