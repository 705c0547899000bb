/*
 * Gives integer codes to sound names and offers lookups in both directions between a name and its
 * code. Each lookup table is built on first use and kept in a static field. An unknown name gives
 * -1 and an unknown code gives an empty string.
 */
using System.Collections.Generic;

public class SoundDefine
{
	public const int Pistol = 1;
	public const int HighShoot = 2;
	public const int Boost = 3;
	public const int LowBoom = 4;
	public const int HighBoom = 5;
	public const int LowShoot = 6;
	public const int LowShoot2 = 7;
	public const int ShotShoot = 8;
	public const int ShotShoot2 = 9;
	static Dictionary<string, int> m_nameDic;
	static Dictionary<int, string> m_indexDic;
	public static int GetDefineByName(string _str)
	{
		// Built on the first call. A new constant must be added here and in GetKeyByDefine before
		// both lookups can find it.
		if(m_nameDic == null)
		{
			m_nameDic = new Dictionary<string, int>();
			m_nameDic.Add("Pistol" , Pistol);
			m_nameDic.Add("HighShoot" , HighShoot);
			m_nameDic.Add("Boost" , Boost);
			m_nameDic.Add("LowBoom" , LowBoom);
			m_nameDic.Add("HighBoom" , HighBoom);
			m_nameDic.Add("LowShoot" , LowShoot);
			m_nameDic.Add("LowShoot2" , LowShoot2);
			m_nameDic.Add("ShotShoot" , ShotShoot);
			m_nameDic.Add("ShotShoot2" , ShotShoot2);
		}
		// Lookup is case-sensitive: "pistol" returns -1.
		if(m_nameDic.ContainsKey(_str))
		return m_nameDic[_str];
		return -1;
	}
	
	public static string GetKeyByDefine(int _defineIndex)
	{
		if(m_indexDic == null)
		{
			m_indexDic = new Dictionary<int, string>();
			m_indexDic.Add(Pistol,  "Pistol" );
			m_indexDic.Add(HighShoot,  "HighShoot" );
			m_indexDic.Add(Boost,  "Boost" );
			m_indexDic.Add(LowBoom,  "LowBoom" );
			m_indexDic.Add(HighBoom,  "HighBoom" );
			m_indexDic.Add(LowShoot,  "LowShoot" );
			m_indexDic.Add(LowShoot2,  "LowShoot2" );
			m_indexDic.Add(ShotShoot,  "ShotShoot" );
			m_indexDic.Add(ShotShoot2,  "ShotShoot2" );
		}
		if(m_indexDic.ContainsKey(_defineIndex))
		return m_indexDic[_defineIndex];
		return string.Empty;
	}
	
}
