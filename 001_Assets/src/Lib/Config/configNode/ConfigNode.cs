/*
 * Holds one table row as a map from column name to value text; SetAttrDic fills it and ReadAttr
 * reads it.
 */
using System.Collections.Generic;

namespace lib.config.configNode
{
    public class ConfigNode : IConfigNode
    {

        private Dictionary<string, string> m_attrDic;

        /// <summary>
        /// Returns null for an unknown column, but an empty string for a known column whose value
        /// was missing.
        /// </summary>
        public string ReadAttr(string _attrName)
        {
            if (m_attrDic.ContainsKey(_attrName))
            {
                return m_attrDic[_attrName];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// With columns [id,name,cost] and the row "7|Gun", cost maps to "". Extra row values are
        /// ignored, and a repeated column name keeps its first value.
        /// </summary>
        public void SetAttrDic(string[] _attrArr, string _nodeStr)
        {
            m_attrDic = new Dictionary<string, string>();
            string[] _attrValueArr = _nodeStr.Split('|');

            for (int i = 0; i < _attrArr.Length; i++)
            {
                if (!m_attrDic.ContainsKey(_attrArr[i]))
                {
                    if (_attrValueArr.Length > i)
                    {
                        m_attrDic.Add(_attrArr[i], _attrValueArr[i]);
                    }
                    else
                    {
                        m_attrDic.Add(_attrArr[i], "");
                    }

                }
            }
        }

        public Dictionary<string, string> GetAttrDic()
        {
            return m_attrDic;
        }
    }
}
