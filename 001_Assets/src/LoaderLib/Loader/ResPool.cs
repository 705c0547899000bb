/*
 * Cache of loaded Unity objects and asset bundles, each kept in its own dictionary keyed by a url
 * string. Adds ignore null data, empty keys and keys already present, so the first entry for a key
 * wins. Deleting an object calls Resources.UnloadAsset; deleting a bundle calls Unload(false),
 * which leaves objects already loaded from it alive. ResCollect empties both maps, unloading
 * bundles with Unload(true).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace LoaderLib.Loader
{
	/// <summary>
	/// 资源池
	/// </summary>
	public class ResPool
	{
		private IDictionary<string, UnityEngine.Object> dicObject;
		private IDictionary<string, AssetBundle> dicBundle;
		public ResPool()
		{
			this.dicObject = new Dictionary<string, UnityEngine.Object>();
			this.dicBundle = new Dictionary<string, AssetBundle>();
		}
		/// <summary>
		/// Accepts a limit but stores nothing, so no size limit is enforced.
		/// </summary>
		internal void Init(long max)
		{
		}
		internal void AddObject(string url, UnityEngine.Object data)
		{
			if (data == null)
			{
				return;
			}
			if (url == null || url.Length <= 0)
			{
				return;
			}
			// A second add under the same key keeps the original object, and the new one is not
			// unloaded here.
			if (!this.dicObject.ContainsKey(url))
			{
				this.dicObject.Add(url, data);
			}
		}
		internal void DelObject(string url)
		{
			if (!this.HasObject(url))
			{
				return;
			}
			if (this.dicObject[url] != null)
			{
				Resources.UnloadAsset(this.dicObject[url]);
			}
			this.dicObject[url] = null;
			this.dicObject.Remove(url);
		}
		internal bool HasObject(string url)
		{
			return url != null && url.Length > 0 && this.dicObject.ContainsKey(url);
		}
		internal UnityEngine.Object GetObject(string url)
		{
			if (!this.HasObject(url))
			{
				return null;
			}
			return this.dicObject[url];
		}
		internal string GetObjectKey(UnityEngine.Object obj)
		{
			// Linear scan using Unity's object equality; returns the first key holding obj, or
			// null.
			foreach (string current in this.dicObject.Keys)
			{
				if (this.dicObject[current] == obj)
				{
					return current;
				}
			}
			return null;
		}
		internal void AddBundle(string url, AssetBundle data)
		{
			if (data == null)
			{
				return;
			}
			if (url == null || url.Length <= 0)
			{
				return;
			}
			if (!this.dicBundle.ContainsKey(url))
			{
				this.dicBundle.Add(url, data);
			}
		}
		internal void DelBundle(string url)
		{
			if (!this.HasBundle(url))
			{
				return;
			}
			this.dicBundle[url].Unload(false);
			this.dicBundle[url] = null;
			this.dicBundle.Remove(url);
		}
		internal bool HasBundle(string url)
		{
			return url != null && url.Length > 0 && this.dicBundle.ContainsKey(url);
		}
		internal AssetBundle GetBundle(string url)
		{
			if (!this.HasBundle(url))
			{
				return null;
			}
			return this.dicBundle[url];
		}
		internal string GetBundleKey(AssetBundle data)
		{
			foreach (string current in this.dicBundle.Keys)
			{
				if (this.dicBundle[current] == data)
				{
					return current;
				}
			}
			return null;
		}
		/// <summary>
		/// 场景资源释放
		/// </summary>
		internal void ResCollect()
		{
			using (IEnumerator<UnityEngine.Object> enumerator = this.dicObject.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					UnityEngine.Object current = enumerator.Current;
					if (current != null)
					{
						Resources.UnloadAsset(current);
					}
				}
			}
			this.dicObject.Clear();
			using (IEnumerator<AssetBundle> enumerator2 = this.dicBundle.Values.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					AssetBundle current2 = enumerator2.Current;
					if (current2 != null)
					{
						// Unload(true) also destroys every asset loaded from the bundle, including
						// ones still referenced elsewhere.
						current2.Unload(true);
					}
				}
			}
			this.dicBundle.Clear();
		}
		internal void Dispose()
		{
			this.ResCollect();
			// Both maps are nulled, so the pool cannot be used after Dispose.
			this.dicObject = null;
			this.dicBundle = null;
		}
	}
}
