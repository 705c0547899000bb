/*
 * Brings the local resource cache up to date with the CDN before the game continues. Start reads
 * the version and bundle map already recorded for the packaged StreamingAssets files, then a
 * coroutine fetches the remote version text, retrying until it succeeds. If that matches the local
 * version and the local map loaded, the completion callback runs at once. Otherwise the remote map
 * is fetched and every bundle md5 found in neither the cache nor the packaged set is queued.
 * Update then drives five loaders each frame, saving finished files, refreshing the progress text
 * and calling the callback once the queue drains.
 */
using System.Collections;
using System.Collections.Generic;
using lib.callback;
using lib.resource;
using lib.resource.Data;
using lib.singleton;
using UnityEngine;
using UnityEngine.UI;

namespace Lib.Loader
{

	public class ResourceUpdate : MonoBehaviour
	{
		/// <summary>
		/// md5 values of bundles shipped in StreamingAssets; a bundle whose md5 is here is never
		/// downloaded.
		/// </summary>
		private Dictionary<string, bool> mStreamingFileMap = new Dictionary<string, bool>();

		private string mCDN;
		private string mLocalCache;
		
		// CDN中的VerSion
		private string mVersion;

		// StreamingAssets中的version
		private string mStreamingVersion;

		// StreamingAssets中的version对应的文件
		private AssetBundleMap mStreamingAssetsVersion;

		// CDN中的VerSion对应的文件
		private AssetBundleMap mResourceVersion;

		// 需要下载的文件
		private List<string> mAssetBundleList;

		// 下载器
		private List<BytesLoader> mLoaderList;

		// 下载文件真正进度
		private Dictionary<string, int> mABSizeMap;

		//总下载数量
		private int mMaxAssetBundle;

		//分数文本
		private Text mProgressText;

		// 下载进度回调
		private Callback mCallback;


		//总的文件大小
		private long mTotalSize;


		//已下载的文件大小
		private long mLoadSize;

		public void SetProgressText(Text _text)
		{
			mProgressText = _text;
		}

		public void SetCallBack(Callback _callback)
		{
			mCallback = _callback;
		}

		// Use this for initialization
		public void Start()
		{
			mCDN = ResPath.CDNPath;
			mLocalCache = ResPath.LocalPath;
			//初始化游戏内文件
			GetStreamingFileMap();
			StartCoroutine(LoadVersion());
		}

		private void GetStreamingFileMap()
		{
			// The StreamingAssetsVersion file holds the name of the local map file, which is read
			// next from the same folder; if it is missing, mStreamingVersion stays null and the
			// remote version can never match, so the full map path runs.
			string _file_path = mLocalCache + "/StreamingAssetsVersion";
			if (System.IO.File.Exists(_file_path))
			{
				mStreamingVersion = System.IO.File.ReadAllText(_file_path);
				mStreamingAssetsVersion =
					XmlHelper.Deserialize(System.IO.File.ReadAllText(mLocalCache + "/" + mStreamingVersion),
						typeof(AssetBundleMap)) as AssetBundleMap;
				if (mStreamingAssetsVersion != null)
				{
					mStreamingAssetsVersion.InitMap();
					Dictionary<string, AssetBundleItem> _map = mStreamingAssetsVersion.map;
					foreach (AssetBundleItem _bundle_item in _map.Values)
					{
						if (string.IsNullOrEmpty(_bundle_item.md5))
						{
							Debug.LogError("MD5=null:" + _bundle_item.assetsPath);
						}
						else
						{
							// Several assets can share one md5, so duplicates are skipped to keep
							// Dictionary.Add from throwing.
							if (!mStreamingFileMap.ContainsKey(_bundle_item.md5))
							{
								mStreamingFileMap.Add(_bundle_item.md5, true);
							}
						}
					}
					Singleton<ResourceManager>.instance.SetStreamingFileMap(mStreamingFileMap);
				}
			}
		}
		//下载Veriosn
		private IEnumerator LoadVersion()
		{
			BytesLoader _loader = new BytesLoader();
			_loader.Load("version");
			// An attempt that reports done without success is restarted with ReLoad; yield waits
			// one frame, and the loop retries with no limit.
			while (!_loader.IsSuccess())
			{
				if (_loader.IsDone())
				{
					_loader.ReLoad();
				}
				yield return 1;
			}
			mVersion = _loader.GetText();
			Save(_loader.GetName(), mVersion);
			Debug.Log(mVersion + ":" + mStreamingVersion);
			// When nothing changed, mLoaderList stays null, so Update returns early and never
			// shows progress.
			if (mVersion == mStreamingVersion && mStreamingAssetsVersion != null)
			{
				OnAllCompleted();
			}
			else
			{
				StartCoroutine(LoadAssetBundleMap());
			}

		}


		//下载cdn上的Map
		private IEnumerator LoadAssetBundleMap()
		{
			BytesLoader _loader = new BytesLoader();
			_loader.Load(mVersion);
			while (!_loader.IsSuccess())
			{
				if (_loader.IsDone())
				{
					_loader.ReLoad();
				}
				yield return 1;
			}
			string _content = _loader.GetText();
			mResourceVersion = XmlHelper.Deserialize(_content, typeof(AssetBundleMap)) as AssetBundleMap;
			Save(_loader.GetName(), _content);
			List<AssetBundleItem> _list = mResourceVersion.list;
			mAssetBundleList = new List<string>();
			mABSizeMap = new Dictionary<string, int>();
			mTotalSize = 0;
			for (int i = 0; i < _list.Count; i++)
			{
				AssetBundleItem _item = _list[i];
				if (string.IsNullOrEmpty(_item.md5))
				{
					Debug.LogError("MD5=null:" + _item.assetsPath);
				}
				else
				{
					// A bundle is queued only if its md5 file is absent from the cache, not
					// already queued and not shipped in StreamingAssets; the Contains check also
					// keeps mABSizeMap.Add from seeing the same key twice.
					if (!System.IO.File.Exists(mLocalCache + "/" + _item.md5) && !mAssetBundleList.Contains(_item.md5)
							&& !mStreamingFileMap.ContainsKey(_item.md5))
					{
						mTotalSize += _item.size;
						mAssetBundleList.Add(_item.md5);
						mABSizeMap.Add(_item.md5, _item.size);
					}
				}
			}
			//末尾加一个验证文件用于检测游戏内的资源是否完整
			mAssetBundleList.Add("login_server_cfg");
			// login_server_cfg is counted here but has no size entry, so it never adds to
			// mLoadSize or mTotalSize.
			mMaxAssetBundle = mAssetBundleList.Count;
			mLoaderList = new List<BytesLoader>();

			// Five loaders run in parallel; creating mLoaderList here is what lets Update start
			// work.
			for (int i = 0; i < 5; i++)
			{
				mLoaderList.Add(new BytesLoader());
			}
		}

		//load next file
		public void Update()
		{
			// Null until the remote map is processed, and stays null when the versions matched.
			if (mLoaderList == null)
			{
				return;
			}
			for (int i = 0; i < mLoaderList.Count; i++)
			{
				BytesLoader _loader = mLoaderList[i];
				// An idle loader has finished its last job: a successful result is saved and its
				// size added to mLoadSize, then the loader takes the next name.
				if (_loader.IsIdle())
				{
					if (_loader.IsSuccess())
					{
						if (mABSizeMap.ContainsKey(_loader.GetName()))
						{
							mLoadSize += mABSizeMap[_loader.GetName()];
						}
						Save(_loader.GetName(), _loader.GetBytes());
					}
					LoadNext(_loader);
					// Still idle after LoadNext means the queue was empty, so the loader is
					// retired; i-- keeps the loop from skipping the loader that shifts into slot
					// i.
					if (_loader.IsIdle())
					{
						mLoaderList.Remove(_loader);
						i--;
					}
				}
				else
				{
					// A loader that is not idle but reports done is started again with ReLoad.
					if (_loader.IsDone())
					{
						_loader.ReLoad();
					}
				}
			}
			// Example: mTotalSize 1000, mLoadSize 400 and one active loader at 50% of a 200-byte
			// file give (100 + 400) / 1000 = 0.5, shown as 0.5 * 80 + 20 = 60%. The text runs from
			// 20% to 100%.
			float _progress = GetProgress();
			//由于进度条不准确,所以处理一下
			if (_progress > 1)
			{
				_progress = 1;
			}
			// mProgressText is used without a null check, so SetProgressText must be called before
			// the download phase starts.
			mProgressText.text = "更新游戏:" + (int)(_progress * 80 + 20) + "%";
			if (mLoaderList != null)
			{
				// Once every loader is retired this runs each frame, but OnAllCompleted clears
				// mCallback after the first call, so the callback fires once.
				if (mLoaderList.Count == 0)
				{
					OnAllCompleted();
				}
			}
		}

		//下载完成
		private void OnAllCompleted()
		{
			if (mCallback != null)
			{
				mCallback();
			}
			mCallback = null;
		}

		public float GetProgress()
		{
			if (mLoaderList == null)
			{
				return 0;
			}
			if (mLoaderList.Count == 0)
			{
				// Returns 100 here rather than 1; Update clamps anything above 1 back to 1.
				return 100;
			}
			float _load_size = 0;
			for (int i = 0; i < mLoaderList.Count; i++)
			{
				BytesLoader _loader = mLoaderList[i];
				if (!_loader.IsIdle() && !_loader.IsDone())
				{
					if (mABSizeMap.ContainsKey(_loader.GetName()))
					{
						// Only loaders with a job in flight add partial bytes; finished files are
						// already counted in mLoadSize.
						_load_size += (int)(_loader.GetProgress() * mABSizeMap[_loader.GetName()]);
					}
				}
			}
			return (_load_size + mLoadSize) / mTotalSize;
		}

		private void LoadNext(BytesLoader _loader)
		{
			if (mAssetBundleList.Count > 0)
			{
				// Takes from the end of the list, so login_server_cfg, appended last, is the first
				// file fetched.
				_loader.Load(mAssetBundleList[mAssetBundleList.Count - 1]);
				mAssetBundleList.RemoveAt(mAssetBundleList.Count - 1);
			}
		}

		private void Save(string _name, string _text)
		{
			string _path = mLocalCache + "/" + _name;
			if (!IsInLocalCache(_path))
			{
				Debug.LogError("Invalid file name:" + _name);
				return;
			}
			System.IO.File.WriteAllText(_path, _text);
		}

		private void Save(string _name, byte[] _bytes)
		{
			string _path = mLocalCache + "/" + _name;
			if (!IsInLocalCache(_path))
			{
				Debug.LogError("Invalid file name:" + _name);
				return;
			}
			System.IO.File.WriteAllBytes(_path, _bytes);
		}

		private bool IsInLocalCache(string _path)
		{
			// Example: with mLocalCache "/data/cache", the name "../x" resolves to "/data/x",
			// which does not start with "/data/cache/", so it is rejected; the length test also
			// rejects a name that resolves to the cache folder itself.
			string _base = System.IO.Path.GetFullPath(mLocalCache + "/")
				.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
				+ System.IO.Path.DirectorySeparatorChar;
			string _full = System.IO.Path.GetFullPath(_path);
			return _full.Length > _base.Length && _full.StartsWith(_base, System.StringComparison.Ordinal);
		}

	}
}
