/*
 * Two-way lookup between nine point names and ids 1 through 9, with each direction's dictionary
 * built on its first call.
 */
using System.Collections.Generic;

public class MonsterPointDefine
{
    public const int SecureCenter = 1;
    public const int OrigionBox1 = 2;
    public const int OrigionBox2 = 3;
    public const int RandomBox1 = 4;
    /// <summary>
    /// This MonsterPoint is 5 and has no tie to ConfigIndex.MonsterPoint, which is 19; the two must
    /// not be swapped.
    /// </summary>
    public const int MonsterPoint = 5;
    public const int Weapon1 = 6;
    public const int Weapon2 = 7;
    public const int Weapon3 = 8;
    public const int Weapon4 = 9;
    private static Dictionary<string, int>   m_nameDic;
    private static Dictionary<int, string>   m_indexDic;
    /// <summary>
    /// Returns the id for an exact, case-sensitive name; for example, "Weapon3" gives 8. Unlisted
    /// names give -1 and null throws.
    /// </summary>
    public static int GetDefineByName(string _str)
    {
        if(m_nameDic == null)
        {
            m_nameDic = new Dictionary<string, int>();
            // All entries here and in the reverse table use literals, so a change to any constant
            // must be copied by hand into both tables.
            m_nameDic.Add("SecureCenter", 1);
            m_nameDic.Add("OrigionBox1", 2);
            m_nameDic.Add("OrigionBox2", 3);
            m_nameDic.Add("RandomBox1", 4);
            m_nameDic.Add("MonsterPoint", 5);
            m_nameDic.Add("Weapon1", 6);
            m_nameDic.Add("Weapon2", 7);
            m_nameDic.Add("Weapon3", 8);
            m_nameDic.Add("Weapon4", 9);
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

    /// <summary>
    /// For instance, 4 returns "RandomBox1", while 0 or 10 returns string.Empty.
    /// </summary>
    public static string GetKeyByDefine(int _defineIndex)
    {
        if(m_indexDic == null)
        {
            m_indexDic = new Dictionary<int, string>();
            m_indexDic.Add(1, "SecureCenter");
            m_indexDic.Add(2, "OrigionBox1");
            m_indexDic.Add(3, "OrigionBox2");
            m_indexDic.Add(4, "RandomBox1");
            m_indexDic.Add(5, "MonsterPoint");
            m_indexDic.Add(6, "Weapon1");
            m_indexDic.Add(7, "Weapon2");
            m_indexDic.Add(8, "Weapon3");
            m_indexDic.Add(9, "Weapon4");
        }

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
