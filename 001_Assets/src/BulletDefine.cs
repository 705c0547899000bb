/*
 * Maps named bullet type constants to integer ids and back. Each direction has its own static
 * dictionary, filled on its first lookup. Names and ids must therefore match across the constants
 * and both tables whenever a bullet type is added.
 */
using System.Collections.Generic;

public class BulletDefine
{
    public const int TestNormalLv6 = 1;
    public const int PlasmaLv1 = 2;
    public const int TestNormalLv2 = 3;
    public const int TestNormalLv3 = 4;
    public const int TestNormalLv1 = 5;

    public const int TestSlowBullet = 10;


    public const int TombDrop = 101;

    /// <summary>
    /// Both tables stay null until their lookup method first runs. GetDefineByName fills the name
    /// table and GetKeyByDefine fills the id table, each on its own.
    /// </summary>
    static Dictionary<string, int> m_nameDic;
    static Dictionary<int, string> m_indexDic;


    /// <summary>
    /// Returns -1 for a name not in the table. Matching is exact and case-sensitive, so "tombdrop"
    /// gives -1 while "TombDrop" gives 101.
    /// </summary>
    public static int GetDefineByName(string _str)
    {
        if (m_nameDic == null)
        {
            m_nameDic = new Dictionary<string, int>();
            m_nameDic.Add("TestNormalLv6", TestNormalLv6);
            m_nameDic.Add("PlasmaLv1", PlasmaLv1);
            m_nameDic.Add("TestNormalLv2", TestNormalLv2);
            m_nameDic.Add("TestNormalLv3", TestNormalLv3);
            m_nameDic.Add("TestNormalLv1", TestNormalLv1);

            m_nameDic.Add("TestSlowBullet", TestSlowBullet);

            m_nameDic.Add("TombDrop", TombDrop);
        }

        if (m_nameDic.ContainsKey(_str))
        {
            return m_nameDic[_str];
        }

        return -1;
    }

    /// <summary>
    /// Returns string.Empty for an id with no entry, such as 6 or 0.
    /// </summary>
    public static string GetKeyByDefine(int _defineIndex)
    {
        if (m_indexDic == null)
        {
            m_indexDic = new Dictionary<int, string>();
            m_indexDic.Add(TestNormalLv6, "TestNormalLv6");
            m_indexDic.Add(PlasmaLv1, "PlasmaLv1");
            m_indexDic.Add(TestNormalLv2, "TestNormalLv2");
            m_indexDic.Add(TestNormalLv3, "TestNormalLv3");
            m_indexDic.Add(TestNormalLv1, "TestNormalLv1");

            m_indexDic.Add(TestSlowBullet, "TestSlowBullet");

            m_indexDic.Add(TombDrop, "TombDrop");
        }

        if (m_indexDic.ContainsKey(_defineIndex))
        {
            return m_indexDic[_defineIndex];
        }

        return string.Empty;
    }
}
