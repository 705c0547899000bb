/*
 * Loads each config table on its first request, caches it under the entry type's name and then
 * serves entries by integer key; GetConfigByKey goes through GetConfigDic.
 */
using System.Collections.Generic;
using lib.resource;
using lib.callback;
using lib.singleton;

namespace lib.config
{
    public class ConfigManager : Singleton<ConfigManager>
    {
        /// <summary>
        /// Static, so every ConfigManager instance shares one cache.
        /// </summary>
        static Dictionary<string,Dictionary<int,IConfig>> m_configDic = new Dictionary<string,Dictionary<int,IConfig>>();

        private void InitConfigVersion()
        {
        }

        private string GetConfigContent(int _index)
        {
            return ResourceManager.instance.GetResForConfig(_index);
        }

        /// <summary>
        /// The cache key is the type name, not the index. Once T is cached, later calls return that
        /// table even if they pass a different _configIndex.
        /// </summary>
        public Dictionary<int, IConfig> GetConfigDic<T>(int _configIndex) where T : IConfig,new()
        {
            string _className = typeof(T).ToString();
            if (m_configDic.ContainsKey(_className))
            {
                return m_configDic[_className];
            }
            else
            {
                string _configContent = GetConfigContent(_configIndex);
                m_configDic.Add(_className, ConfigUtils.GetConfigDic<T>(_configContent));
                return m_configDic[_className];
            }
        }

        /// <summary>
        /// Returns default(T), which is null for a class T, when the table has no entry for the
        /// key.
        /// </summary>
        public T GetConfigByKey<T>(int _configIndex, int _configKey) where T : IConfig, new()
        {
            Dictionary<int, IConfig> _configDic = GetConfigDic<T>(_configIndex);
            if (_configDic.ContainsKey(_configKey))
            {
                return (T)_configDic[_configKey];
            }
            else
            {
                return default(T);
            }
        }
    }
}
