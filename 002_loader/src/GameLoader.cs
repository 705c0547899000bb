/*
 * Starts the game either by unpacking bundled files once on Android or by going straight to
 * loading the game assembly. On Android, if the marker file is not in the temporary cache, a
 * coroutine copies the dll and resource version data from StreamingAssets into the cache. It then
 * writes the marker and moves on to the load. The load coroutine gets the current dll name from
 * the remote path and reuses a cached copy of that file or downloads one. It then loads the
 * assembly and attaches its Driver component, which receives its settings through reflection.
 */
using System.IO;
using loader;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class GameLoader : MonoBehaviour
{
    private string mCachePath;
    private string mStreamingAssetsPath;
    private Text mText;

    /// <summary>
    /// This is both the marker file's name and its contents. IsUnpacked only checks whether the
    /// file exists, so deleting it makes the Android unpack run again.
    /// </summary>
    private string mUnpacked = "unpacked";

    /// <summary>
    /// This value is passed unchanged to the loaded Driver's SetStyle as the final step of
    /// LoadGameDll.
    /// </summary>
    int mStyleName = 1;

    /// <summary>
    /// Unity runs Awake before Start, so both paths are set before IsUnpacked or either coroutine
    /// reads them.
    /// </summary>
    void Awake()
    {
        mCachePath = Application.temporaryCachePath;
        mStreamingAssetsPath = Application.streamingAssetsPath;
    }

    void Start()
    {
        mText = GameObject.Find("Driver/LoadingCanvas/Text").GetComponent<Text>();
        mText.text = "检测游戏更新";
        Debug.Log("CachePath:" + mCachePath);
        // Only Android takes the unpack route. Every other platform, and Android once the marker
        // exists, goes straight to loading the assembly.
        if(Application.platform == RuntimePlatform.Android && !IsUnpacked())
        {
            StartUnpackGameResource();
        }
        else
        {
            StartLoadGameDll();
        }
    }

    private void StartLoadGameDll()
    {
        StartCoroutine(LoadGameDll());
    }

    private void StartUnpackGameResource()
    {
        StartCoroutine(UnpackGameResourceForAndroid());
    }

    private string GetCDNPath()
    {
        string ab = "http://cdnres.gamecdn.example/1/android_cn/android/ResourceFuture";
        return ab;
    }

    /// <summary>
    /// 解压资源
    /// </summary>
    /// <returns></returns>
    private IEnumerator UnpackGameResourceForAndroid()
    {
        Debug.Log("000");
        string _streamingAssetsPath = mStreamingAssetsPath;
        string _dllVersionPath = _streamingAssetsPath + "/dllversion";

        // Each step runs in order, and the text of a version file names the next file to read. A
        // failed step logs its numbered error and skips the remaining steps, but still calls
        // OnUnpacked, so the marker is written and loading continues either way.
        WWWLoader _loader = new WWWLoader(false);
        _loader.Load(_dllVersionPath);
        while(!_loader.IsDone())
        {
            yield return 0;
        }
        if(_loader.IsSuccess())
        {
            Debug.Log("StartLoadDll");
            string _gameDllName = _loader.GetText();
            _loader = new WWWLoader(false);
            _loader.Load(_streamingAssetsPath + "/" + _gameDllName);
            while (!_loader.IsDone())
            {
                yield return 0;
            }
            if (_loader.IsSuccess())
            {
                Debug.Log("LoadDllSuccess:" + _gameDllName);
                // The dll copy keeps the name from dllversion. LoadGameDll reuses it only if the
                // remote version text gives that same name.
                File.WriteAllBytes(mCachePath + "/" + _gameDllName, _loader.GetBytes());
                string _resourceVersionPath = _streamingAssetsPath + "/version";
                _loader = new WWWLoader(false);
                _loader.Load(_resourceVersionPath);
                while (!_loader.IsDone())
                {
                    yield return 0;
                }
                if (_loader.IsSuccess())
                {
                    Debug.Log("StartVersion");
                    string _resVersionFileName = _loader.GetText();
                    string _streamingAssetFileVersionPath = _streamingAssetsPath + "/" + _resVersionFileName;
                    _loader = new WWWLoader(false);
                    _loader.Load(_streamingAssetFileVersionPath);
                    while (!_loader.IsDone())
                    {
                        yield return 0;
                    }
                    if (_loader.IsSuccess())
                    {
                        Debug.Log("LoadVersionSuccess");
                        // This records which resource version file was copied, then stores that
                        // file's bytes under its own name.
                        File.WriteAllText(mCachePath + "/StreamingAssetsVersion", _resVersionFileName);
                        File.WriteAllBytes(mCachePath + "/" + _resVersionFileName, _loader.GetBytes());
                    }
                    else
                    {
                        Debug.LogError("UnpackError_04:" + _loader.Error());
                    }          
                    OnUnpacked();
                }
                else
                {
                    Debug.LogError("UnpackError_03:" + _loader.Error());
                    OnUnpacked();
                }
            }
            else
            {
                Debug.LogError("UnpackError_02:" + _loader.Error());
                OnUnpacked();
            }
        }
        else
        {
            Debug.LogError( "UnpackError_01:" + _loader.Error());
            OnUnpacked();
        }       
    }

    private void OnUnpacked()
    {
        // The marker is written before loading starts, so later launches skip unpacking even if
        // some copy steps failed.
        File.WriteAllText(mCachePath + "/" + mUnpacked, mUnpacked);
        StartLoadGameDll();
    }

    private bool IsUnpacked()
    {
        return File.Exists(mCachePath + "/" + mUnpacked);
    }

    

    private IEnumerator LoadGameDll()
    {
       

        string _path = GetCDNPath();
        string _versionUrl = _path + "/version";

        // The default loader adds a time query, so the version request is never answered from a
        // cache.
        WWWLoader _loader = new WWWLoader();
        _loader.Load(_versionUrl);

        // When a request finishes without success, it is sent again on the next frame. The loop
        // exits only on success, so without a connection it keeps polling.
        while (!_loader.IsSuccess())
        {
            if (_loader.IsDone())
            {
                _loader.Load(_versionUrl);
            }
            yield return 0;
        }
        // The version text serves as the dll file name for both the cache file and the remote URL.
        File.WriteAllText(mCachePath + "/GameVersion", _loader.GetText());
        string _cachePath = mCachePath + "/" + _loader.GetText();
        Debug.Log("DllName:" + _loader.GetText());
        byte[] _bytes;
        // A cached file with that name is reused without downloading, so a changed dll reaches the
        // device only when the version text names a different file.
        if(File.Exists(_cachePath))
        {
            Debug.Log("读取本地数据");
            _bytes = File.ReadAllBytes(_cachePath);
        }
        else
        {
            string _url = _path + "/" + _loader.GetText();
            _loader.Load(_url);
            while (!_loader.IsSuccess())
            {
                if (_loader.IsDone())
                {
                    _loader.Load(_url);
                }
                // The shown percentage is the progress times 20, so a progress of 0.5 shows 10%.
                mText.text = "更新游戏:" + (int)(_loader.GetProgress() * 20) + "%";
                yield return 0;
            }
            _bytes = _loader.GetBytes();

            File.WriteAllBytes(_cachePath, _bytes);
        }
        // The assembly needs a top-level type named Driver with public SetCDNPath and SetStyle
        // methods. If either is missing, GetType or GetMethod returns null and the following calls
        // throw.
        Assembly _assembly = Assembly.Load(_bytes);
        var _driverType = _assembly.GetType("Driver");
        var _gameObject = GameObject.Find("Driver");
        var _driver = _gameObject.AddComponent(_driverType);


        MethodInfo _setPath = _driverType.GetMethod("SetCDNPath");
        _setPath.Invoke(_driver, new object[] { _path + "/StreamingAssets" });

        MethodInfo _setStyle = _driverType.GetMethod("SetStyle");
        _setStyle.Invoke(_driver, new object[] { mStyleName });
    }
}
