/*
 * Keeps a reference-counted cache of loaded AssetBundles keyed by name, and holds the manifest
 * bundle separately. A bundle enters with AddBundle at count 1, each extra user calls
 * AddReference, and each release calls UnloadBundle. When the count reaches zero, or the call is
 * forced, the bundle is unloaded with Unload(false) and removed from the cache.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace NorraLio.AssetBundles
{
	class LoadedBundle
	{
		private AssetBundle mBundle;
		
		public AssetBundle Bundle
		{
			get { return mBundle; }
			set { mBundle = value; }
		}
		
		private int mRefCount;
		
		public int RefCount
		{
			get { return mRefCount; }
			set { mRefCount = value; }
		}
	}
	
	public class BundleBank
	{
		/// <summary>
		/// Held outside the dictionary, so UnloadBundle and ForceUnloadAllBundles never unload the
		/// manifest.
		/// </summary>
		private LoadedBundle mManifestBundle;
		private Dictionary<string, LoadedBundle> mLoadedBundles = new Dictionary<string, LoadedBundle>();
		
		public BundleBank(AssetBundle manifestBundle_)
		{
			mManifestBundle = new LoadedBundle()
			{
				Bundle = manifestBundle_,
				RefCount = 1
			};
		}
		
		public AssetBundle ManifestBundle
		{
			get { return mManifestBundle.Bundle; }
		}
		
		public bool IsLoaded(string name_)
		{
			return mLoadedBundles.ContainsKey(name_);
		}
		
		public AssetBundle GetBundle(string name_)
		{
			LoadedBundle loadedBundle;
			if(mLoadedBundles.TryGetValue(name_,out loadedBundle))
			{
				return loadedBundle.Bundle;
			}

			return null;
		}
		
		public void AddBundle(string name_, AssetBundle bundle_)
		{
			// Dictionary.Add throws ArgumentException for a name already present; check IsLoaded
			// and use AddReference instead.
			mLoadedBundles.Add(name_,new LoadedBundle(){Bundle = bundle_, RefCount = 1});
		}
		
		/// <summary>
		/// Names that are not loaded are ignored, so no entry is created here.
		/// </summary>
		public void AddReference(string name_)
		{
			LoadedBundle loadedBundle;
			if(mLoadedBundles.TryGetValue(name_, out loadedBundle))
			{
				loadedBundle.RefCount += 1;
			}
		}
		
		public void UnloadBundle(string name_, bool force_ = false)
		{
			LoadedBundle loadedBundle;
			if(mLoadedBundles.TryGetValue(name_,out loadedBundle))
			{
				loadedBundle.RefCount -= 1;
				// Forcing unloads even if other references remain. Unload(false) leaves assets
				// already taken from the bundle alive.
				if(loadedBundle.RefCount <= 0 || force_)
				{
					loadedBundle.Bundle.Unload(false);
					mLoadedBundles.Remove(name_);
				}
			}
		}
		
		public void ForceUnloadAllBundles()
		{
			foreach(var loadedBundle in mLoadedBundles.Values)
			{
				loadedBundle.Bundle.Unload(false);
			}
			
			// Cleared after the loop, because removing entries inside the foreach would throw.
			mLoadedBundles.Clear(); 
		}
	}
}
