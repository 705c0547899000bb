/*
 * Maps integer view codes to their names and back. Each direction has its own static dictionary,
 * built on the first call of its lookup method and filled with the same 23 pairs. Neither method
 * depends on the other, so either may be called first. Unknown names give -1 and unknown codes
 * give an empty string.
 */
using System.Collections.Generic;

public class ViewDefine
{
	/// <summary>
	/// Codes 1 to 21 run without gaps, and Battery and Mine start at 101, so callers cannot use a
	/// code range to list every kind.
	/// </summary>
	public const int Player = 1;
	public const int Boss1 = 2;
	public const int Boss2 = 3;
	public const int Boss3 = 4;
	public const int Leader1 = 5;
	public const int Mon1 = 6;
	public const int Mon2 = 7;
	public const int Box1 = 8;
	public const int Box2 = 9;
	public const int Box3 = 10;
	public const int Box4 = 11;
	public const int BossSleep = 12;
	public const int BossCrown = 13;
	public const int BossNormal = 14;
	public const int BossFollow = 15;
	public const int PlayerBoss = 16;
	public const int Tomb1 = 17;
	public const int Tomb2 = 18;
	public const int Tomb3 = 19;	
	public const int Tomb4 = 20;
	public const int Tomb5 = 21;
	public const int Battery = 101; //电池
	public const int Mine = 102; //地雷

	/// <summary>
	/// Once filled, these tables are never cleared, so a new constant needs an entry in both tables
	/// or its lookups miss.
	/// </summary>
	private static Dictionary<string, int> m_nameDic;
	private static Dictionary<int, string> m_indexDic;
	/// <summary>
	/// Example: "Mon1" returns 6, while "mon1" returns -1 because the default string key comparison
	/// is case-sensitive.
	/// </summary>
	public static int GetDefineByName(string _str )
	{
		if (null == m_nameDic) //第一次调用的时候初始化
		{
			m_nameDic = new Dictionary<string, int>();
			m_nameDic.Add("Player", Player);
			m_nameDic.Add("Boss1", Boss1);
			m_nameDic.Add("Boss2", Boss2);
			m_nameDic.Add("Boss3", Boss3);
			m_nameDic.Add("Leader1", Leader1);
			m_nameDic.Add("Mon1", Mon1);
			m_nameDic.Add("Mon2", Mon2);
			m_nameDic.Add("Box1", Box1);
			m_nameDic.Add("Box2", Box2);
			m_nameDic.Add("Box3", Box3);
			m_nameDic.Add("Box4", Box4);
			m_nameDic.Add("BossSleep", BossSleep);
			m_nameDic.Add("BossCrown", BossCrown);
			m_nameDic.Add("BossNormal", BossNormal);
			m_nameDic.Add("BossFollow", BossFollow);
			m_nameDic.Add("PlayerBoss", PlayerBoss);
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

		return -1;
	}

	public static string GetKeyByDefine(int _defineIndex)
	{
		if (null == m_indexDic) //第一次调用的时候初始化
		{
			// Codes are keys here, so two constants sharing a value would make Add throw on the
			// first call.
			m_indexDic = new Dictionary<int, string>();
			m_indexDic.Add(Player, "Player");
			m_indexDic.Add(Boss1, "Boss1");
			m_indexDic.Add(Boss2, "Boss2");
			m_indexDic.Add(Boss3, "Boss3");
			m_indexDic.Add(Leader1,"Leader1");
			m_indexDic.Add(Mon1, "Mon1");
			m_indexDic.Add(Mon2, "Mon2");
			m_indexDic.Add(Box1, "Box1");
			m_indexDic.Add(Box2, "Box2");
			m_indexDic.Add(Box3, "Box3");
			m_indexDic.Add(Box4, "Box4");
			m_indexDic.Add(BossSleep, "BossSleep");
			m_indexDic.Add(BossCrown, "BossCrown");
			m_indexDic.Add(BossNormal, "BossNormal");
			m_indexDic.Add(BossFollow, "BossFollow");
			m_indexDic.Add(PlayerBoss, "PlayerBoss");
			m_indexDic.Add(Tomb1, "Tomb1");
			m_indexDic.Add(Tomb2, "Tomb2");
			m_indexDic.Add(Tomb3, "Tomb3");
			m_indexDic.Add(Tomb4, "Tomb4");
			m_indexDic.Add(Tomb5, "Tomb5");
			m_indexDic.Add(Battery, "Battery");
			m_indexDic.Add(Mine, "Mine");
		}

		// Example: 102 returns "Mine", while 0 or 22 fall through to the empty result.
		if (m_indexDic.ContainsKey(_defineIndex))
		{
			return m_indexDic[_defineIndex];
		}

		return string.Empty;
	}
}
