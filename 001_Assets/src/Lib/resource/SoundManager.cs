/*
 * Preloads every sound listed in the Sound config as soon as the singleton is first created: each
 * entry's URL goes through ResourceManager.LoadSound, and the resulting AudioClip is stored under
 * the config key. GetSound returns null for any id whose load has not yet called back.
 */
using System.Collections.Generic;
using lib.callback;
using lib.config;
using lib.exportConfig;
using lib.singleton;
using UnityEngine;

namespace lib.resource
{
    /// <summary>
    /// URL语音信息
    /// </summary>
    public class SoundManager : Singleton<SoundManager>
    {
        private Dictionary<int, AudioClip> mSoundDic = new Dictionary<int, AudioClip>();

        public SoundManager()
        {
            // ConfigManager must already hold the Sound config when this constructor runs, because
            // the loop reads it once and never again.
            var _dic = ConfigManager.instance.GetConfigDic<SoundConfig>(ConfigIndex.Sound);
            foreach (var item in _dic)
            {
                SoundConfig _item = item.Value as SoundConfig;
                if (_item != null)
                {
                    //遍历获取语音信息
                    int _index = item.Key;
                    // The key is copied to a local inside the loop, so each lambda stores its clip
                    // under its own config key.
                    ResourceManager.instance.LoadSound(_item.url, _proxy=>
                    {
                        LoadSoundSuccess(_index, _proxy);
                    });
                }
            }
        }

        private void LoadSoundSuccess(int _index, ResourceProxy _proxy)
        {
            if (!mSoundDic.ContainsKey(_index))
            {
                mSoundDic.Add(_index, _proxy.GetAudio());
            }
            else
            {
                // A second result for the same key is logged and ignored, and the first clip is
                // kept.
                Debug.LogError("重复获得AudioClip:" + _index);
            }
        }

        public AudioClip GetSound(int _id)
        {
            if (mSoundDic.ContainsKey(_id))
            {
                return mSoundDic[_id];
            }
            else
            {
                return null;
            }
        }
    }
}
