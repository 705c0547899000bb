/*
 * Two-way lookup for a single event constant, ZombieBlast with value 1, using dictionaries created
 * on first use.
 */
using System.Collections.Generic;

public class GameEventDefine
{
    public const int ZombieBlast = 1;
    private static Dictionary<string, int>   m_nameDic;
    private static Dictionary<int, string>   m_indexDic;
    public static int GetDefineByName(string _str)
    {
        if(m_nameDic == null)
        {
            m_nameDic = new Dictionary<string, int>();
            // "ZombieBlast" is the only accepted name; any other string, including a differently
            // cased one, yields -1.
            m_nameDic.Add("ZombieBlast", 1);
        }

        if (m_nameDic.ContainsKey(_str))
        {
            return m_nameDic[_str];
        }
        else
        {
            return -1;
        }
    }

    public static string GetKeyByDefine(int _defineIndex)
    {
        if(m_indexDic == null)
        {
            m_indexDic = new Dictionary<int, string>();
            m_indexDic.Add(1, "ZombieBlast");
        }

        // Only index 1 resolves; every other value returns string.Empty.
        if (m_indexDic.ContainsKey(_defineIndex))
        {
            return m_indexDic[_defineIndex];
        }
        else
        {
            return string.Empty;
        }
    }

    
}
