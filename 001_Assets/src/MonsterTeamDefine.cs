/*
 * Converts between nine team names and ids 1 through 9 in either direction, building each
 * dictionary lazily and returning -1 or string.Empty on a miss.
 */
using System.Collections.Generic;

public class MonsterTeamDefine
{
    /// <summary>
    /// Boss1 to Boss3 take 1 to 3 and Team1 to Team6 take 4 to 9, so TeamN equals N plus 3.
    /// </summary>
    public const int Boss1 = 1;
    public const int Boss2 = 2;
    public const int Boss3 = 3;
    public const int Team1 = 4;
    public const int Team2 = 5;
    public const int Team3 = 6;
    public const int Team4 = 7;
    public const int Team5 = 8;
    public const int Team6 = 9;
    private static Dictionary<string, int>   m_nameDic;
    private static Dictionary<int, string>   m_indexDic;
    /// <summary>
    /// "Team6" gives 9, while a lower-case or unknown name gives -1; null makes ContainsKey throw.
    /// </summary>
    public static int GetDefineByName(string _str)
    {
        if(m_nameDic == null)
        {
            m_nameDic = new Dictionary<string, int>();
            // Every entry is a literal rather than a constant reference, so both tables must be
            // edited whenever an id changes.
            m_nameDic.Add("Boss1", 1);
            m_nameDic.Add("Boss2", 2);
            m_nameDic.Add("Boss3", 3);
            m_nameDic.Add("Team1", 4);
            m_nameDic.Add("Team2", 5);
            m_nameDic.Add("Team3", 6);
            m_nameDic.Add("Team4", 7);
            m_nameDic.Add("Team5", 8);
            m_nameDic.Add("Team6", 9);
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
    /// Example: 2 returns "Boss2", and any value outside 1 to 9 returns string.Empty.
    /// </summary>
    public static string GetKeyByDefine(int _defineIndex)
    {
        if(m_indexDic == null)
        {
            m_indexDic = new Dictionary<int, string>();
            m_indexDic.Add(1, "Boss1");
            m_indexDic.Add(2, "Boss2");
            m_indexDic.Add(3, "Boss3");
            m_indexDic.Add(4, "Team1");
            m_indexDic.Add(5, "Team2");
            m_indexDic.Add(6, "Team3");
            m_indexDic.Add(7, "Team4");
            m_indexDic.Add(8, "Team5");
            m_indexDic.Add(9, "Team6");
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
