/*
 * Two-way lookup between the names and integer codes of 35 error constants numbered 1 through 35.
 * GetDefineByName turns a name into its code, and GetKeyByDefine turns a code back into its name.
 * Each method builds its own dictionary the first time it is called and keeps it in a static field
 * for later calls. Failed lookups return -1 or string.Empty rather than throwing, so callers must
 * check for those values.
 */
using System.Collections.Generic;

public class ErrorType
{
    /// <summary>
    /// Codes are consecutive from 1 to 35. A new code should take the next free value, since a
    /// value already in use would make the reverse table's Add throw ArgumentException on its first
    /// build.
    /// </summary>
    public const int CONFIG_ERROR = 1;
    public const int LACK_RMB = 2;
    public const int LACK_COIN = 3;
    public const int LACK_ITEM = 4;
    public const int THIRD_AUTH_ERROR = 5;
    public const int DATABASE_ERROR = 6;
    public const int BIND_ACCOUNT_AGAIN = 7;
    public const int BIND_PHONE_MAX = 8;
    public const int SMS_CHECK_ERROR = 9;
    public const int BIND_PHONE_AGAIN = 10;
    public const int TASK_FINISH_MAX = 11;
    public const int GROUP_BUYING_ERROR = 12;
    public const int GROUP_BUYING_TIMEOUT = 13;
    public const int GROUP_BUYING_DOING = 14;
    public const int PAY_CONFIG_ERROR = 15;
    public const int PAY_ORDER_ERROR = 16;
    public const int IOS_PAY_CHECK_ERROR = 17;
    public const int IS_FRIEND_ALREADY = 18;
    public const int IN_FRIEND_REQ = 19;
    public const int FRIEND_RES_ERROR = 20;
    public const int FRIEND_ERROR = 21;
    public const int FRIEND_MAX_NUM = 22;
    public const int CHAT_ERROR = 23;
    public const int YOU_ARE_NOT_FRIEND = 24;
    public const int CHAT_TO_LONG = 25;
    public const int CHAT_TOO_FAST = 26;
    public const int ITEM_EMPTY_ERROR = 27;
    public const int ITEM_CANT_SELL = 28;
    public const int MONEY_FULL = 29;
    public const int COMBAT_FULL = 30;
    public const int SAME_ROOM_ID = 31;
    public const int ONLY_NAME_IS_NUM = 32;
    public const int SHOP_NEED_UNLOCK = 33;
    public const int ITEM_DRESS_ERROR = 34;
    public const int DRESS_PART_ERROR = 35;
    /// <summary>
    /// Lazily built map from constant name to code, shared by every caller once built.
    /// </summary>
    private static Dictionary<string, int>   m_nameDic;
    /// <summary>
    /// Lazily built map from code to constant name. It is kept separate from m_nameDic, so building
    /// one does not build the other.
    /// </summary>
    private static Dictionary<int, string>   m_indexDic;
    /// <summary>
    /// Looks up an exact, case-sensitive name: "LACK_COIN" gives 3, while "lack_coin" or an
    /// unlisted name gives -1. Passing null throws from ContainsKey.
    /// </summary>
    public static int GetDefineByName(string _str)
    {
        if(m_nameDic == null)
        {
            m_nameDic = new Dictionary<string, int>();
            // The first nine entries spell out their codes as literals, while later ones read the
            // constants, so editing CONFIG_ERROR through SMS_CHECK_ERROR means updating these
            // literals as well.
            m_nameDic.Add("CONFIG_ERROR", 1);
            m_nameDic.Add("LACK_RMB", 2);
            m_nameDic.Add("LACK_COIN", 3);
            m_nameDic.Add("LACK_ITEM", 4);
            m_nameDic.Add("THIRD_AUTH_ERROR", 5);
            m_nameDic.Add("DATABASE_ERROR", 6);
            m_nameDic.Add("BIND_ACCOUNT_AGAIN", 7);
            m_nameDic.Add("BIND_PHONE_MAX", 8);
            m_nameDic.Add("SMS_CHECK_ERROR", 9);
            m_nameDic.Add("BIND_PHONE_AGAIN", BIND_PHONE_AGAIN);
            m_nameDic.Add("TASK_FINISH_MAX", TASK_FINISH_MAX);
            m_nameDic.Add("GROUP_BUYING_ERROR", GROUP_BUYING_ERROR);
            m_nameDic.Add("GROUP_BUYING_TIMEOUT", GROUP_BUYING_TIMEOUT);
            m_nameDic.Add("GROUP_BUYING_DOING", GROUP_BUYING_DOING);
            m_nameDic.Add("PAY_CONFIG_ERROR", PAY_CONFIG_ERROR);
            m_nameDic.Add("PAY_ORDER_ERROR", PAY_ORDER_ERROR);
            m_nameDic.Add("IOS_PAY_CHECK_ERROR", IOS_PAY_CHECK_ERROR);
            m_nameDic.Add("IS_FRIEND_ALREADY", IS_FRIEND_ALREADY);
            m_nameDic.Add("IN_FRIEND_REQ", IN_FRIEND_REQ);
            m_nameDic.Add("FRIEND_RES_ERROR", FRIEND_RES_ERROR);
            m_nameDic.Add("FRIEND_ERROR", FRIEND_ERROR);
            m_nameDic.Add("FRIEND_MAX_NUM", FRIEND_MAX_NUM);
            m_nameDic.Add("CHAT_ERROR", CHAT_ERROR);
            m_nameDic.Add("YOU_ARE_NOT_FRIEND", YOU_ARE_NOT_FRIEND);
            m_nameDic.Add("CHAT_TO_LONG", CHAT_TO_LONG);
            m_nameDic.Add("CHAT_TOO_FAST", CHAT_TOO_FAST);
            m_nameDic.Add("ITEM_EMPTY_ERROR", ITEM_EMPTY_ERROR);
            m_nameDic.Add("ITEM_CANT_SELL", ITEM_CANT_SELL);
            m_nameDic.Add("MONEY_FULL", MONEY_FULL);
            m_nameDic.Add("COMBAT_FULL", COMBAT_FULL);
            m_nameDic.Add("SAME_ROOM_ID", SAME_ROOM_ID);
            m_nameDic.Add("ONLY_NAME_IS_NUM", ONLY_NAME_IS_NUM);
            m_nameDic.Add("SHOP_NEED_UNLOCK", SHOP_NEED_UNLOCK);
            m_nameDic.Add("ITEM_DRESS_ERROR", ITEM_DRESS_ERROR);
            m_nameDic.Add("DRESS_PART_ERROR", DRESS_PART_ERROR);
        }

        // The ContainsKey check keeps the indexer below from throwing KeyNotFoundException on a
        // missing name, at the cost of a second hash lookup.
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
    /// Turns a code back into its name: 26 gives "CHAT_TOO_FAST", and 0, 36 or any negative code
    /// gives string.Empty.
    /// </summary>
    public static string GetKeyByDefine(int _defineIndex)
    {
        if(m_indexDic == null)
        {
            m_indexDic = new Dictionary<int, string>();
            // As in the forward table, codes 1 to 9 are literals here and must be kept equal to
            // the constants by hand.
            m_indexDic.Add(1, "CONFIG_ERROR");
            m_indexDic.Add(2, "LACK_RMB");
            m_indexDic.Add(3, "LACK_COIN");
            m_indexDic.Add(4, "LACK_ITEM");
            m_indexDic.Add(5, "THIRD_AUTH_ERROR");
            m_indexDic.Add(6, "DATABASE_ERROR");
            m_indexDic.Add(7, "BIND_ACCOUNT_AGAIN");
            m_indexDic.Add(8, "BIND_PHONE_MAX");
            m_indexDic.Add(9, "SMS_CHECK_ERROR");
            m_indexDic.Add(BIND_PHONE_AGAIN, "BIND_PHONE_AGAIN");
            m_indexDic.Add(TASK_FINISH_MAX, "TASK_FINISH_MAX");
            m_indexDic.Add(GROUP_BUYING_ERROR, "GROUP_BUYING_ERROR");
            m_indexDic.Add(GROUP_BUYING_TIMEOUT, "GROUP_BUYING_TIMEOUT");
            m_indexDic.Add(GROUP_BUYING_DOING, "GROUP_BUYING_DOING");
            m_indexDic.Add(PAY_CONFIG_ERROR, "PAY_CONFIG_ERROR");
            m_indexDic.Add(PAY_ORDER_ERROR, "PAY_ORDER_ERROR");
            m_indexDic.Add(IOS_PAY_CHECK_ERROR, "IOS_PAY_CHECK_ERROR");
            m_indexDic.Add(IS_FRIEND_ALREADY, "IS_FRIEND_ALREADY");
            m_indexDic.Add(IN_FRIEND_REQ, "IN_FRIEND_REQ");
            m_indexDic.Add(FRIEND_RES_ERROR, "FRIEND_RES_ERROR");
            m_indexDic.Add(FRIEND_ERROR, "FRIEND_ERROR");
            m_indexDic.Add(FRIEND_MAX_NUM, "FRIEND_MAX_NUM");
            m_indexDic.Add(CHAT_ERROR, "CHAT_ERROR");
            m_indexDic.Add(YOU_ARE_NOT_FRIEND, "YOU_ARE_NOT_FRIEND");
            m_indexDic.Add(CHAT_TO_LONG, "CHAT_TO_LONG");
            m_indexDic.Add(CHAT_TOO_FAST, "CHAT_TOO_FAST");
            m_indexDic.Add(ITEM_EMPTY_ERROR, "ITEM_EMPTY_ERROR");
            m_indexDic.Add(ITEM_CANT_SELL, "ITEM_CANT_SELL");
            m_indexDic.Add(MONEY_FULL, "MONEY_FULL");
            m_indexDic.Add(COMBAT_FULL, "COMBAT_FULL");
            m_indexDic.Add(SAME_ROOM_ID, "SAME_ROOM_ID");
            m_indexDic.Add(ONLY_NAME_IS_NUM, "ONLY_NAME_IS_NUM");
            m_indexDic.Add(SHOP_NEED_UNLOCK, "SHOP_NEED_UNLOCK");
            m_indexDic.Add(ITEM_DRESS_ERROR, "ITEM_DRESS_ERROR");
            m_indexDic.Add(DRESS_PART_ERROR, "DRESS_PART_ERROR");
        }

        // Because every code from 1 to 35 is present, any value in that range resolves to a name,
        // and only out-of-range values reach the empty-string branch.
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
