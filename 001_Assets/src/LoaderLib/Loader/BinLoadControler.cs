using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LoaderLib.Loader
{
    // 压缩文件加载类 不解包直接加载镜像包
    public class BinLoadControler : MonoBehaviour
    {
        private const float OVERTIME = 1200; //每个下载物体的总测试时长

        public static readonly string PathURL =
#if UNITY_ANDROID
        "jar:file://" + Application.dataPath + "!/assets/";
#elif UNITY_IPHONE
		Application.dataPath + "/Raw/";
#elif UNITY_STANDALONE_WIN || UNITY_EDITOR
        "file://" + Application.dataPath + "/StreamingAssets/";
#else
         string.Empty;
#endif

        private int maxNumTry = 3; //最大尝试次数
        private int maxNumThread = 1;
        private IList<BinItem> listWait;
        private IList<BinItem> listLoading; //正在加载中

        void Awake()
        {
            listWait = new List<BinItem>();//待加载列表
            listLoading = new List<BinItem>();//正在加载
        }

        void Update()
        {
            if (listWait.Count > 0 && listLoading.Count < maxNumThread)
            {
                StartCoroutine(LoadFromHttp(listWait[0]));
                listLoading.Add(listWait[0]);
                listWait.RemoveAt(0);
            }
            for (int i = 0; i < listLoading.Count; i++)
            {
                if (listLoading[i].www != null)
                {
                    listLoading[i].LoadProgressCall(listLoading[i].www.progress);
                    if(Time.time - listLoading[i].loadBeginTime >= OVERTIME)
                    {
                        listLoading[i].LoadErrorCall();
                        listLoading[i].Dispose();
                        listLoading.RemoveAt(i);
                    }
                }
            }
        }

        private IEnumerator LoadFromHttp(BinItem item)
        {
            while (item.listDependenceUrl != null && item.listDependenceUrl.Count > 0 )
            {
                if (ResMgr.instance.GetResPool().HasBundle(item.listDependenceUrl[0]))
                {
                    item.listDependenceUrl.RemoveAt(0);
                    if(item.listDependenceUrl.Count <= 0)
                    {
                        item.LoadSuccessCall(ResMgr.instance.GetResPool().GetBundle(item.url));
                        listLoading.Remove(item);
                        item.Dispose();
                        item = null;
                        yield break;
                    }
                    yield return null;
                    continue;
                }
                string wwwUrl = ResMgr.instance.GetVerMgr().GetNoVersionUrl(item.listDependenceUrl[0]); //获得一个路径的 
                item.www = new WWW(wwwUrl);
                item.loadBeginTime = Time.time;
                yield return item.www;
                if(!listLoading.Contains(item))
                {
                    break;
                }
                if (item.www.error != null)
                {
                    item.numTry++;
                    if (item.numTry <= maxNumTry) {
                        StartCoroutine(LoadFromHttp(item));
                    }
                    else{
                        item.LoadErrorCall();
                        listLoading.Remove(item);
                        item.Dispose();
                    }
                    yield break;
                }
                else
                {
                    ResMgr.instance.GetResPool().AddBundle(item.listDependenceUrl[0], item.www.assetBundle);
                    if(Application.isMobilePlatform)
                    {
                        CreateAssetFile(Application.persistentDataPath, item.listDependenceUrl[0], item.www.bytes);
                    }
                    item.listDependenceUrl.RemoveAt(0);
                    if(item.listDependenceUrl.Count <= 0)
                    {
                        item.LoadSuccessCall(item.www.assetBundle);
                        listLoading.Remove(item);
                        item.Dispose();
                        item = null;
                        yield break;
                    }
                }
            }
        }

        internal void CreateAssetFile(string path, string name, byte[] info)
        {
            FileInfo fileInfo = new FileInfo(path + "//"+ name);
            Stream stream;
            if(!fileInfo.Exists)
            {
                stream = fileInfo.Create();
            }
            else{
                fileInfo.Delete();
                stream = fileInfo.Create();
            }    
            stream.Write(info,0,info.Length);
            stream.Close();
            stream.Dispose();
        }

        internal void AddItem(LoadItem item)
        {
            if (item == null)
            {
                return;
            }
        
            for(int i = 0;i < listLoading.Count;++i)
            {
                if(listLoading[i].url == item.url)
                {
                    listLoading[i].listItem.Add(item);
                    return ;
                }
            }
            for(int i = 0;i<listWait.Count;++i)
            {
                if(listWait[i].url == item.url)
                {
                    listWait[i].listItem.Add(item);
                    return ;
                }
            }
            //否则创建一个新的 需要进行加载
            BinItem binItem = new BinItem();
            binItem.url = item.url;
            binItem.priority = (int)item.priority;
            binItem.listDependenceUrl = item.listDependenceUrl;
            binItem.count = item.listDependenceUrl.Count;
            binItem.listItem.Add(item);
            bool isAdd = false;
            for(int i = 0;i<listWait.Count;++i)
            {   
                if(listWait[i].priority < binItem.priority)
                {
                    listWait.Insert(i,binItem);
                    isAdd = true;
                    break;
                }
            }
            if(!isAdd)
            {
                listWait.Add(binItem);
            }
        }

        internal void RemoveLoadItem(string url)
        {
            for (int i = 0; i < listWait.Count; i++)
            {
                if (listWait[i].url == url)
                {
                    listWait[i].Dispose();
                    listWait.RemoveAt(i);
                    return;
                }
            }
            for (int i = 0; i < listLoading.Count; i++)
            {
                if (listLoading[i].url == url)
                {
                    listLoading[i].Dispose();
                    listLoading.RemoveAt(i);
                    return;
                }
            }
        }

        internal void setMaxTry(int num)
        {
            maxNumTry = num;
        }

        internal void setMaxThread(int num)
        {
            maxNumThread = num;
        }

        internal void ResCollect()
        {
            for (int i = 0; i < listLoading.Count; i++)
            {
                listLoading[i].Dispose();
            }
            listLoading.Clear();
            for (int i = 0; i < listWait.Count; i++)
            {
                listWait[i].Dispose();
            }
            listWait.Clear();
        }


        internal void Dispose()
        {
            ResCollect();
            listLoading = null;
            listWait = null;
            GameObject.Destroy(this);
        }

        internal void LoadMap(string mapName, LoadMapFinishBack mapFinish)
        {
            StartCoroutine(LoadMapToCache(mapName, mapFinish));
        }

        private IEnumerator LoadMapToCache(string mapName, LoadMapFinishBack mapFinish)
        {
            AsyncOperation async = Application.LoadLevelAsync(mapName);
            yield return async;
            if(mapFinish != null)
            {
                mapFinish(mapName,true);
            }
        }
    }

    internal class BinItem
    {
        internal string url;
        internal int priority;
        internal IList<string> listDependenceUrl;
        internal IList<LoadItem> listItem = new List<LoadItem>();
        internal int numTry = 1;
        internal int count;
        internal WWW www;
        internal float loadBeginTime;
        internal void LoadSuccessCall(AssetBundle data)
        {
            for (int i = 0; i < listItem.Count; ++i)
            {
                if (listItem[i].loadFinish != null)
                {
                    listItem[i].loadFinish(data, true);
                }
            }
        }

        internal void LoadErrorCall(){
            for (int i = 0; i < listItem.Count; ++i)
            {
                if (listItem[i].loadFinish != null)
                {
                    listItem[i].loadFinish(null, false);
                }
            }
        }

        internal void LoadProgressCall(float progress)
        {
            for (int i = 0; i < listItem.Count; ++i)
            {
                if (listItem[i].loadProgress != null)
                {
                    listItem[i].loadProgress(listDependenceUrl[0], progress,count - listDependenceUrl.Count,count);
                }
            }
        }
        internal void Dispose()
        {
            url = null;
            www = null;
            for (int i = 0; i < listItem.Count; i++)
            {
                listItem[i].Dispose();
            }
            listItem.Clear();
            listItem = null;
            listDependenceUrl.Clear();
        }
    }

    internal class LoadItem
    {
        internal string url;
        internal ResPriorityType priority;
        internal IList<string> listDependenceUrl;
        internal LoadFinishBack loadFinish;
        internal LoadProgressBack loadProgress;

        internal void Dispose()
        {
            url = null;
            loadFinish = null;
            loadProgress = null;
        }
    }
}
