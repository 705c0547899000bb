/*
 * Turns '|'-separated table text into config objects. The first line names the columns, each later
 * non-empty line becomes a ConfigNode, and each node fills a new T that is stored under its key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using lib.config.configNode;

namespace lib.config
{
    public class ConfigUtils
    {
        public static List<ConfigNode> GetNodeArray(string _txt)
        {
            List<ConfigNode> _list = new List<ConfigNode>();
            string[] _strArray = _txt.Split('\n');
            // Header columns such as "id|name"; a row "3|Gun" then yields id="3" and name="Gun".
            string[] _attrArr = _strArray[0].Split('|');

            for (int i = 1; i < _strArray.Length; i++)
            {
                if (!string.IsNullOrEmpty(_strArray[i]))
                {
                    ConfigNode _node = new ConfigNode();
                    _node.SetAttrDic(_attrArr, _strArray[i]);
                    _list.Add(_node);
                }
            }
            return _list;
        }

        public static Dictionary<int, IConfig> GetConfigDic<T>(string _configConent) where T : IConfig,new()
        {
            List<ConfigNode> _list = GetNodeArray(_configConent);
            Dictionary<int, IConfig> _configDic = new Dictionary<int, IConfig>();

            for (int i = 0; i < _list.Count; i++)
            {
                // default(T) is null for a reference type, so a new T is built; for a value type
                // the zeroed default is used.
                T _configNode = default(T);
                if (!object.ReferenceEquals(_configNode, null))
                {
                    _configNode = (T)default(T);
                }
                else
                {
                    _configNode = new T();
                }
                _configNode.ReadOneNode(_list[i]);
                // Dictionary.Add throws ArgumentException if two rows give the same key.
                _configDic.Add(_configNode.GetKey(), _configNode);
            }
            return _configDic;
        }
    }
}
