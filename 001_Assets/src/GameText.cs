/*
 * Converts between text-entry names and their integer ids, 1 through 20, in both directions. Each
 * lookup method fills its own static dictionary on first use and then answers from it, returning
 * -1 or string.Empty when the input is not listed.
 */
using System.Collections.Generic;

public class GameText
{
    /// <summary>
    /// OnLogin to OnMatch take 1 to 6 and the hints follow, so HintN always equals N plus 6; for
    /// example, Hint14 is 20.
    /// </summary>
    public const int OnLogin = 1;
    public const int WaiteMatch = 2;
    public const int Teleport = 3;
    public const int WaitOthers = 4;
    public const int SendRank = 5;
    public const int OnMatch = 6;
    public const int Hint1 = 7;
    public const int Hint2 = 8;
    public const int Hint3 = 9;
    public const int Hint4 = 10;
    public const int Hint5 = 11;
    public const int Hint6 = 12;
    public const int Hint7 = 13;
    public const int Hint8 = 14;
    public const int Hint9 = 15;
    public const int Hint10 = 16;
    public const int Hint11 = 17;
    public const int Hint12 = 18;
    public const int Hint13 = 19;
    public const int Hint14 = 20;
    /// <summary>
    /// Separate caches for each direction; neither is built until its own method is first called.
    /// </summary>
    private static Dictionary<string, int>   m_nameDic;
    private static Dictionary<int, string>   m_indexDic;
    /// <summary>
    /// Exact, case-sensitive lookup: "Hint3" returns 9 and "hint3" returns -1, while a null name
    /// throws from ContainsKey.
    /// </summary>
    public static int GetDefineByName(string _str)
    {
        if(m_nameDic == null)
        {
            m_nameDic = new Dictionary<string, int>();
            // Entries through Hint3 hold literal values and later ones read the constants, so
            // renumbering the first nine ids means editing these lines too.
            m_nameDic.Add("OnLogin", 1);
            m_nameDic.Add("WaiteMatch", 2);
            m_nameDic.Add("Teleport", 3);
            m_nameDic.Add("WaitOthers", 4);
            m_nameDic.Add("SendRank", 5);
            m_nameDic.Add("OnMatch", 6);
            m_nameDic.Add("Hint1", 7);
            m_nameDic.Add("Hint2", 8);
            m_nameDic.Add("Hint3", 9);
            m_nameDic.Add("Hint4", Hint4);
            m_nameDic.Add("Hint5", Hint5);
            m_nameDic.Add("Hint6", Hint6);
            m_nameDic.Add("Hint7", Hint7);
            m_nameDic.Add("Hint8", Hint8);
            m_nameDic.Add("Hint9", Hint9);
            m_nameDic.Add("Hint10", Hint10);
            m_nameDic.Add("Hint11", Hint11);
            m_nameDic.Add("Hint12", Hint12);
            m_nameDic.Add("Hint13", Hint13);
            m_nameDic.Add("Hint14", Hint14);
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
    /// For example, 4 returns "WaitOthers", while 21 or 0 returns string.Empty. Ids must stay
    /// unique because they are the keys here.
    /// </summary>
    public static string GetKeyByDefine(int _defineIndex)
    {
        if(m_indexDic == null)
        {
            m_indexDic = new Dictionary<int, string>();
            // The literal ids 1 to 9 here mirror the literals in the forward table and must match
            // the constants above.
            m_indexDic.Add(1, "OnLogin");
            m_indexDic.Add(2, "WaiteMatch");
            m_indexDic.Add(3, "Teleport");
            m_indexDic.Add(4, "WaitOthers");
            m_indexDic.Add(5, "SendRank");
            m_indexDic.Add(6, "OnMatch");
            m_indexDic.Add(7, "Hint1");
            m_indexDic.Add(8, "Hint2");
            m_indexDic.Add(9, "Hint3");
            m_indexDic.Add(Hint4, "Hint4");
            m_indexDic.Add(Hint5, "Hint5");
            m_indexDic.Add(Hint6, "Hint6");
            m_indexDic.Add(Hint7, "Hint7");
            m_indexDic.Add(Hint8, "Hint8");
            m_indexDic.Add(Hint9, "Hint9");
            m_indexDic.Add(Hint10, "Hint10");
            m_indexDic.Add(Hint11, "Hint11");
            m_indexDic.Add(Hint12, "Hint12");
            m_indexDic.Add(Hint13, "Hint13");
            m_indexDic.Add(Hint14, "Hint14");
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
