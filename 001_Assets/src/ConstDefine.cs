/*
 * Two-way lookup between the name "Style" and its value 3, with each dictionary built lazily on
 * first use.
 */
using System.Collections.Generic;

public class ConstDefine
{
    public const int Style = 3;
    private static Dictionary<string, int>   m_nameDic;
    private static Dictionary<int, string>   m_indexDic;
    public static int GetDefineByName(string _str)
    {
        if(m_nameDic == null)
        {
            m_nameDic = new Dictionary<string, int>();
            // Written as the literal 3, not Style, so a change to the constant must be repeated
            // here and in the reverse table.
            m_nameDic.Add("Style", 3);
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
            m_indexDic.Add(3, "Style");
        }

        // Every index other than 3 returns string.Empty.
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
