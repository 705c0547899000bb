/*
 * Front end for loading assets, asset bundles and scenes, combining VerMgr for paths, ResPool as
 * the cache of loaded bundles and objects, and an injected BinLoadControler for queued downloads.
 * The ResLoadType given to InitBin picks the path each call takes: RESOURCESLOAD uses
 * Resources.Load, WWWLOAD hands a dependency-ordered item to the controller, and FROMLOCALFILE
 * loads bundles synchronously from disk. The expected order is InitBin, InitVer, then
 * LoadManifest, since dependency lists come from the manifest and are empty until it is loaded.
 * Bundle names are lowercased before use as pool keys, and objects from bundles are cached under
 * "bundle/object".
 */
using System;
using System.Collections.Generic;
using LoaderLib.Loader;
using UnityEngine;
namespace LoaderLib.Loader
{
	//加载器
	public class ResMgr
	{ 
		/// <summary>
		/// At class initialization the field is still null, so this creates one shared ResMgr;
		/// Dispose does not clear it.
		/// </summary>
		public static ResMgr instance = instance == null ? new ResMgr() : instance;
		private BinLoadControler _binLoadControler;
		private VerMgr _verMgr;
		private ResPool _resPool;
		private AssetBundleManifest _manifest;
		private ResLoadType _loaderType;
		/// <summary>
		/// The controller is not created here; it stays null until InitBin, and calls that reach it
		/// before then throw.
		/// </summary>
		public ResMgr()
		{
			//设置文件版本
			this._verMgr = new VerMgr();
			//初始化资源池
			this._resPool = new ResPool();
		}
		/// <summary>
		/// 获取下载控制器
		/// </summary>
		/// <returns></returns>
		public BinLoadControler GetBinLoadControler()
		{
			return this._binLoadControler;
		}
		/// <summary>
		/// 获取文件版本管理器
		/// </summary>
		/// <returns></returns>
		public VerMgr GetVerMgr()
		{
			return this._verMgr;
		}
		/// <summary>
		/// 获取资源池
		/// </summary>
		/// <returns></returns>
		public ResPool GetResPool()
		{
			return this._resPool;
		}
		/// <summary>
		/// 初始化资源下载控件
		/// </summary>
		/// <param name="binLoadControler"></param>
		/// <param name="loaderType"></param>
		/// <param name="numThread"></param>
		/// <param name="numTry"></param>
		public void InitBin(BinLoadControler binLoadControler, ResLoadType loaderType, int numThread, int numTry)
		{
			// Only the first call takes effect; later calls, even with a different load type, are
			// ignored.
			if (this._binLoadControler != null)
			{
				return;
			}
			this._binLoadControler = binLoadControler;
			this._loaderType = loaderType;
			this._binLoadControler.setMaxThread(numThread);
			this._binLoadControler.setMaxTry(numTry);
		}
		/// <summary>
		/// 初始化版本
		/// </summary>
		/// <param name="basePath"></param>
		/// <param name="language"></param>
		public void InitVer(string basePath, string language)
		{
			this._verMgr.Init(basePath, language);
		}
		/// <summary>
		/// 初始化资源池
		/// </summary>
		/// <param name="max"></param>
		public void InitPool(long max)
		{
			this._resPool.Init(max);
		}
		/// <summary>
		/// 加载资源管理文件
		/// </summary>
		/// <param name="manifestAbName"></param>
		/// <param name="loadManifestBack"></param>
		public void LoadManifest(string manifestAbName, LoadFinishBack loadManifestBack)
		{
			{
				if (string.IsNullOrEmpty(manifestAbName))
				{
					return;
				}
				// A loaded manifest is reused and the callback runs synchronously.
				if (this._manifest != null)
				{
					if (loadManifestBack != null)
					{
						loadManifestBack.Invoke(this._manifest, true);
					}
					return;
				}
				string url = manifestAbName;
				//from web file.
				if (this._loaderType == ResLoadType.WWWLOAD)
				{
					LoadItem loadItem = new LoadItem();
					loadItem.url = url;
					loadItem.priority = ResPriorityType.SYSTEM;
					// _manifest is still null here, so GetDependencies returns an empty list and
					// the item holds only the manifest bundle.
					loadItem.listDependenceUrl = this.GetDependencies(url);
					loadItem.listDependenceUrl.Add(url);
					//加载完成的回调
					loadItem.loadFinish = new LoadFinishBack(delegate(UnityEngine.Object obj, bool isSuccess)
					{
						if (isSuccess)
						{
							this._manifest = (obj as AssetBundle).LoadAsset<AssetBundleManifest>("AssetBundleManifest");
							// Removes the manifest bundle from the pool if it was placed there;
							// DelBundle uses Unload(false), which keeps the extracted manifest
							// object usable.
							this._resPool.DelBundle(url);
							if (loadManifestBack != null)
							{
								loadManifestBack.Invoke(this._manifest, true);
							}
						}
						else
						{
							if (loadManifestBack != null)
							{
								loadManifestBack.Invoke(null, false);
							}
						}
					});
					this._binLoadControler.AddItem(loadItem);
					return;
				}
				//from local file .
				if (this._loaderType == ResLoadType.FROMLOCALFILE)
				{
					string noVersionUrl = this._verMgr.GetNoVersionUrl(url);
					AssetBundle assetBundle = AssetBundle.CreateFromFile(noVersionUrl);
					if (assetBundle == null)
					{
						if (loadManifestBack != null)
						{
							loadManifestBack.Invoke(null, false);
						}
						return;
					}
					this._manifest = assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
					if (loadManifestBack != null)
					{
						loadManifestBack.Invoke(this._manifest, true);
					}
				}
			}
		}
		/// <summary>
		/// 加载资源包
		/// </summary>
		/// <param name="abName"></param>
		/// <param name="priority"></param>
		/// <param name="loadFinish"></param>
		public void LoadAssetBundle(string abName, ResPriorityType priority = ResPriorityType.LOW, LoadFinishBack loadFinish = null, LoadProgressBack loadProgress = null)
		{
			if (string.IsNullOrEmpty(abName))
			{
				return;
			}
			// Lowercasing matches the keys that LoadAssetBundleObject and UnloadAssetBundle use.
			string url = abName.ToLower();
			// A pooled bundle answers at once and synchronously, with no progress callback.
			if (this._resPool.HasBundle(url))
			{
				if (loadFinish != null)
				{
					loadFinish.Invoke(this._resPool.GetBundle(url), true);
				}
				return;
			}
			//依赖性加载web
			if (this._loaderType == ResLoadType.WWWLOAD)
			{
				LoadItem loadItem = new LoadItem();
				loadItem.url = url;
				loadItem.priority = priority;
				// Dependencies come first and the requested bundle last, so the controller
				// receives them in load order.
				loadItem.listDependenceUrl = this.GetDependencies(url);
				loadItem.listDependenceUrl.Add(url);
				loadItem.loadFinish = loadFinish;
				loadItem.loadProgress = loadProgress;
				this._binLoadControler.AddItem(loadItem);
				return;
			}
			//依赖性本地
			if (this._loaderType == ResLoadType.FROMLOCALFILE)
			{
				IList<string> dependencies = this.GetDependencies(url);
				dependencies.Add(url);
				// Loads front to back, skipping entries already pooled, which also absorbs repeats
				// in the list. On the first file that fails to open, the callback reports false
				// and the loop stops, leaving bundles loaded so far in the pool. The success
				// callback gets the bundle from the last step, which is the requested one.
				while (dependencies.Count > 0)
				{
					string noVersionUrl = this._verMgr.GetNoVersionUrl(dependencies[0]);
					AssetBundle assetBundle;
					if (!this._resPool.HasBundle(dependencies[0]))
					{
						assetBundle = AssetBundle.CreateFromFile(noVersionUrl);
						if (assetBundle == null)
						{
							if (loadFinish != null)
							{
								loadFinish.Invoke(null, false);
							}
							return;
						}
						this._resPool.AddBundle(dependencies[0], assetBundle);
					}
					else
					{
						assetBundle = this._resPool.GetBundle(dependencies[0]);
					}
					dependencies.RemoveAt(0);
					if (dependencies.Count <= 0 && loadFinish != null)
					{
						loadFinish.Invoke(assetBundle, true);
					}
				}
			}
		}
		/// <summary>
		/// 获取资源包的依赖列表
		/// </summary>
		/// <returns></returns>
		private List<string> GetDependencies(string url)
		{
			// Recursion puts each dependency's own dependencies ahead of it. Example: if the
			// manifest lists A → [B, C], B → [C] and C → [], the result for A is [C, B, C];
			// callers append A, and the local-file loop skips the repeated C.
			List<string> list = new List<string>();
			if (this._manifest != null)
			{
				string[] allDependencies = this._manifest.GetAllDependencies(url);
				for (int i = 0; i < allDependencies.Length; i++)
				{
					list.AddRange(this.GetDependencies(allDependencies[i]));
					list.Add(allDependencies[i]);
				}
			}
			return list;
		}
		/// <summary>
		/// 卸载资源包
		/// </summary>
		/// <param name="abName"></param>
		public void UnloadAssetBundle(string abName)
		{
			if (string.IsNullOrEmpty(abName))
			{
				return;
			}
			string url = abName.ToLower();
			// Unload(false) keeps objects already taken from the bundle; UnloadUnusedAssets then
			// frees whatever nothing references.
			this._resPool.DelBundle(url);
			//从内存中释放所有的没有被引用的对象,这里不会去释放任何场景资源
			Resources.UnloadUnusedAssets();
		}
		/// <summary>
		/// 加载资源
		/// </summary>
		/// <param name="objName"></param>
		/// <param name="abName"></param>
		/// <param name="priority"></param>
		/// <param name="loadFinish"></param>
		public void LoadObject(string objName, string abName = null, ResPriorityType priority = ResPriorityType.LOW, LoadFinishBack loadFinish = null, LoadProgressBack loadProgress = null)
		{
			if (string.IsNullOrEmpty(objName))
			{
				return;
			}
			//加载本地资源
			if (this._loaderType == ResLoadType.RESOURCESLOAD)
			{
				// Resources mode is synchronous: the callback runs before LoadObject returns.
				if (loadFinish != null)
				{
					loadFinish.Invoke(this.LoadLocalObject(objName), true);
				}
			}
			else
			{
				//加载WEB资源
				if (this._loaderType == ResLoadType.WWWLOAD)
				{
					// abName defaults to null, and LoadAssetBundle returns silently on an empty
					// name, so in bundle modes a missing abName means neither callback is ever
					// called.
					string abName2 = abName;
					ResPriorityType priority2 = priority;
					//回调
					LoadFinishBack finishBack = new LoadFinishBack(delegate(UnityEngine.Object obj, bool isSuccess)
					{
						if (isSuccess)
						{
							if (loadFinish != null)
							{
								// The object is read from the pooled bundle after the bundle load
								// finishes; if the bundle is not in the pool, this passes null
								// with success true.
								loadFinish.Invoke(this.LoadAssetBundleObject(abName, objName), true);
							}
						}
						else
						{
							if (loadFinish != null)
							{
								loadFinish.Invoke(null, false);
							}
						}
					});
					LoadProgressBack progressBack = new LoadProgressBack(delegate(string url, float progress, int curCount, int count)
					{
						if (loadProgress != null)
						{
							loadProgress.Invoke(url, progress, curCount, count);
						}
					});
					//下载资源包
					this.LoadAssetBundle(abName2, priority2, finishBack, progressBack);
					return;
				}
				//加载本地文件
				if (this._loaderType == ResLoadType.FROMLOCALFILE)
				{
					string abName3 = abName;
					ResPriorityType priority3 = priority;
					//下载完成
					LoadFinishBack finishBack = new LoadFinishBack(delegate(UnityEngine.Object obj, bool isSuccess)
					{
						if (isSuccess)
						{
							if (loadFinish != null)
							{
								loadFinish.Invoke(this.LoadAssetBundleObject(abName, objName), true);
							}
						}
						else
						{
							if (loadFinish != null)
							{
								loadFinish.Invoke(null, false);
							}
						}
					});
					//下载资源包
					this.LoadAssetBundle(abName3, priority3, finishBack);
				}
			}
		}
		/// <summary>
		/// 加载本地资源
		/// </summary>
		/// <param name="objName"></param>
		private UnityEngine.Object LoadLocalObject(string objName)
		{
			if (string.IsNullOrEmpty(objName))
			{
				return null;
			}
			if (this._resPool.HasObject(objName))
			{
				return this._resPool.GetObject(objName);
			}
			string resLocalLoadUrl = this._verMgr.GetResLocalLoadUrl(objName);
			// Resources.Load gets the path language/objName; AddObject ignores a null result, so a
			// missing resource is looked up again on every call.
			UnityEngine.Object @object = Resources.Load(resLocalLoadUrl);
			this._resPool.AddObject(objName, @object);
			return @object;
		}
		/// <summary>
		/// 加载打包的AB资源
		/// </summary>
		/// <param name="abName"></param>
		/// <param name="objName"></param>
		private UnityEngine.Object LoadAssetBundleObject(string abName, string objName)
		{
			if (string.IsNullOrEmpty(abName))
			{
				return null;
			}
			if (string.IsNullOrEmpty(objName))
			{
				return null;
			}
			string abName2 = abName.ToLower();
			// Example: abName "UI/Main" and objName "Btn" give the key "ui/main/Btn"; only the
			// bundle part is lowercased.
			string key = abName2 + "/" + objName;
			if (this._resPool.HasObject(key))
			{
				return this._resPool.GetObject(key);
			}
			AssetBundle bundle = this._resPool.GetBundle(abName2);
			if (bundle == null)
			{
				return null;
			}
			UnityEngine.Object @object = bundle.LoadAsset(objName);
			this._resPool.AddObject(key, @object);
			return @object;
		}
		/// <summary>
		/// 卸载资源
		/// </summary>
		/// <param name="objName"></param>
		/// <param name="abName"></param>
		public void UnloadObject(string objName, string abName = null)
		{
			if (string.IsNullOrEmpty(objName))
			{
				return;
			}
			if (this._loaderType == ResLoadType.RESOURCESLOAD)
			{
				this.UnloadLocalObject(objName);
				return;
			}
			// In bundle modes abName is required; without it nothing is unloaded.
			this.UnloadAssetBundleObject(abName, objName);
		}
		/// <summary>
		/// 卸载本地资源
		/// </summary>
		/// <param name="objName"></param>
		private void UnloadLocalObject(string objName)
		{
			if (string.IsNullOrEmpty(objName))
			{
				return;
			}
			this._resPool.DelObject(objName);
			Resources.UnloadUnusedAssets();
		}
		/// <summary>
		/// 卸载打包的资源
		/// </summary>
		/// <param name="abName"></param>
		/// <param name="objName"></param>
		private void UnloadAssetBundleObject(string abName, string objName)
		{
			if (objName == null || objName.Length <= 0)
			{
				return;
			}
			if (abName == null || abName.Length <= 0)
			{
				return;
			}
			// The key is built the same way as in LoadAssetBundleObject, so the entry cached there
			// is the one removed.
			string text = abName.ToLower();
			string key = text + "/" + objName;
			this._resPool.DelObject(key);
			Resources.UnloadUnusedAssets();
		}
		public void RemoveLoadBundle(string url)
		{
			if (url == null || url.Length <= 0)
			{
				return;
			}
			this._binLoadControler.RemoveLoadItem(url);
		}
		public void LoadMap(string mapName, string abName = null, LoadMapFinishBack mapFinish = null, LoadMapProgressBack mapProgress = null)
		{
			if (string.IsNullOrEmpty(mapName))
			{
				return;
			}
			//如果加载的是本地包体
			if (this._loaderType == ResLoadType.RESOURCESLOAD)
			{
				// Scenes in Resources mode need no bundle and go straight to the controller.
				this._binLoadControler.LoadMap(mapName, mapFinish);
			}
			else
			{
				string abName2 = abName;
				// Scene bundles are requested at HIGH priority; the map load starts only after the
				// bundle and its dependencies succeed.
				ResPriorityType priority = ResPriorityType.HIGH;
				//下载完成
				LoadFinishBack finishBack = new LoadFinishBack(delegate(UnityEngine.Object obj, bool isSuccess)
				{
					if (isSuccess)
					{
						this._binLoadControler.LoadMap(mapName, mapFinish);
					}
					else
					{
						if (mapFinish != null)
						{
							mapFinish.Invoke(mapName, false);
						}
					}
				});
				//进度回调
				LoadProgressBack progressBack = new LoadProgressBack(delegate(string url, float progress, int curCount, int count)
				{
					if (mapProgress != null)
					{
						// Only the fraction is passed on; the url and file counts are dropped.
						mapProgress.Invoke(mapName, progress);
					}
				});
				//加载资源包
				this.LoadAssetBundle(abName2, priority, finishBack, progressBack);
			}
		}
		/// <summary>
		/// 场景资源回收
		/// </summary>
		public void ResCollect()
		{
			this._binLoadControler.ResCollect();
			// ResPool.ResCollect unloads every cached object and unloads bundles with
			// Unload(true), which also destroys assets loaded from them, so nothing taken from the
			// pool should be used afterwards.
			this._resPool.ResCollect();
			//这里会清除内存中的Cache，不卖命了。在你使用Resources.Load的时候，如果内存中有Cache，那么将会直接用。否则将从磁盘中读。 
			//后面加载的资源，如果在前面都卸载了，则不回去卸载。后面再次加载的时候还是会去从磁盘里面加载.  
			//如果加载了ab包那卸载，场景ab,那么情况更坏，会搞出个巨大的重复资源。否则不会。
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
		public void Dispose()
		{
			// After Dispose all three fields are null, so calls that use them throw; the static
			// instance still refers to this object.
			this._binLoadControler.Dispose();
			this._binLoadControler = null;
			this._verMgr.Dispose();
			this._verMgr = null;
			this._resPool.Dispose();
			this._resPool = null;
		}
	}
}
