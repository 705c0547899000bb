/*
 * Maps monster-type names to integer ids and back. The ids run 1 through 19 and then jump to 101
 * and 102, so the values in between are unassigned and resolve to nothing. Both lookup methods
 * build their dictionary once on first use, then return -1 or string.Empty for input they do not
 * list.
 */
using System.Collections.Generic;

public class MonsterDefine
{
    /// <summary>
    /// Ids must stay unique across the whole class, including the 101 range, because the reverse
    /// dictionary keys on them.
    /// </summary>
    public const int CrownSleep = 1;
    public const int CrownFollow = 2;
    public const int CrownBoss = 3;
    public const int CrownNormal = 4;
    public const int WeaponBoss1 = 5;
    public const int WeaponBoss2 = 6;
    public const int WeaponBoss3 = 7;
    public const int WeaponBoss4 = 8;
    public const int UpgradeBox = 9;
    public const int RewardBox2 = 10;
    public const int SecureBox = 11;
    /// <summary>
    /// This Boss2 is 12 and is distinct from MonsterTeamDefine.Boss2, which is 2.
    /// </summary>
    public const int Boss2 = 12;
    public const int Boss3 = 13;
    public const int Leader1 = 14;
    public const int Tomb1 = 15;
    public const int Tomb2 = 16;
    public const int Tomb3 = 17;
    public const int Tomb4 = 18;
    public const int Tomb5 = 19;
    public const int Battery = 101;
    public const int Mine = 102;
    private static Dictionary<string, int>   m_nameDic;
    private static Dictionary<int, string>   m_indexDic;
    /// <summary>
    /// Case-sensitive name lookup: "Mine" gives 102, while "mine" or an unknown name gives -1, and
    /// null throws.
    /// </summary>
    public static int GetDefineByName(string _str)
    {
        if(m_nameDic == null)
        {
            m_nameDic = new Dictionary<string, int>();
            // Names up to UpgradeBox carry literal ids, so renumbering those constants also means
            // changing these entries and their twins in the reverse table.
            m_nameDic.Add("CrownSleep", 1);
            m_nameDic.Add("CrownFollow", 2);
            m_nameDic.Add("CrownBoss", 3);
            m_nameDic.Add("CrownNormal", 4);
            m_nameDic.Add("WeaponBoss1", 5);
            m_nameDic.Add("WeaponBoss2", 6);
            m_nameDic.Add("WeaponBoss3", 7);
            m_nameDic.Add("WeaponBoss4", 8);
            m_nameDic.Add("UpgradeBox", 9);
            m_nameDic.Add("RewardBox2", RewardBox2);
            m_nameDic.Add("SecureBox", SecureBox);
            m_nameDic.Add("Boss2", Boss2);
            m_nameDic.Add("Boss3", Boss3);
            m_nameDic.Add("Leader1", Leader1);
            m_nameDic.Add("Tomb1", Tomb1);
            m_nameDic.Add("Tomb2", Tomb2);
            m_nameDic.Add("Tomb3", Tomb3);
            m_nameDic.Add("Tomb4", Tomb4);
            m_nameDic.Add("Tomb5", Tomb5);
            m_nameDic.Add("Battery", Battery);
            m_nameDic.Add("Mine", Mine);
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
    /// Reverse lookup: 101 returns "Battery", whereas 20 through 100 and anything above 102 return
    /// string.Empty.
    /// </summary>
    public static string GetKeyByDefine(int _defineIndex)
    {
        if(m_indexDic == null)
        {
            m_indexDic = new Dictionary<int, string>();
            m_indexDic.Add(1, "CrownSleep");
            m_indexDic.Add(2, "CrownFollow");
            m_indexDic.Add(3, "CrownBoss");
            m_indexDic.Add(4, "CrownNormal");
            m_indexDic.Add(5, "WeaponBoss1");
            m_indexDic.Add(6, "WeaponBoss2");
            m_indexDic.Add(7, "WeaponBoss3");
            m_indexDic.Add(8, "WeaponBoss4");
            m_indexDic.Add(9, "UpgradeBox");
            m_indexDic.Add(RewardBox2, "RewardBox2");
            m_indexDic.Add(SecureBox, "SecureBox");
            m_indexDic.Add(Boss2, "Boss2");
            m_indexDic.Add(Boss3, "Boss3");
            m_indexDic.Add(Leader1, "Leader1");
            m_indexDic.Add(Tomb1, "Tomb1");
            m_indexDic.Add(Tomb2, "Tomb2");
            m_indexDic.Add(Tomb3, "Tomb3");
            m_indexDic.Add(Tomb4, "Tomb4");
            m_indexDic.Add(Tomb5, "Tomb5");
            m_indexDic.Add(Battery, "Battery");
            m_indexDic.Add(Mine, "Mine");
        }

        // The check keeps an unassigned id such as 50 from throwing KeyNotFoundException in the
        // indexer.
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
