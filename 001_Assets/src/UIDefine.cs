/*
 * Gives each UI screen and panel an integer code from 1 to 29 and maps between the name strings
 * and those codes in both directions. Both maps are filled the first time their lookup runs and
 * are kept in static fields for the rest of the process. A name that is not listed gives -1, and a
 * code that is not listed gives an empty string.
 */
using System.Collections.Generic;

public class UIDefine
{
	/// <summary>
	/// Codes run consecutively from 1 to 29 and none is negative, so -1 from the name lookup can
	/// only mean a miss.
	/// </summary>
	public const int Login = 1;
	public const int Match = 2;
	public const int GameUI = 3;
	public const int GameEndUI = 4;
	public const int Log = 5;
	public const int LevelChangeAnimation = 6;
	public const int GM = 7;
	public const int HintWindow = 8;
	public const int LostFocus = 9;
	public const int Emotion = 10;
	public const int SecureCenter = 11;
	public const int UIExchange = 12;
	public const int ShopItem = 13;
	public const int BuyFrame = 14;
	public const int Shop = 15;
	public const int Battery = 16;
	public const int SettingUI = 17;
	public const int DeadUI = 18;
	public const int WeaponItem = 19;
	public const int SelectWeapon = 20;
	public const int SelectWeaponItem = 21;
	public const int ShopPanel = 22;
	public const int Goods = 23;
	public const int ShopTab = 24;
	public const int GoodsInfo = 25;
	public const int AddStarAnimation = 26;
	public const int StarItem = 27;
	public const int GetCoinPanel = 28;
	public const int Record = 29;
	/// <summary>
	/// Name-to-code map, null until GetDefineByName first runs.
	/// </summary>
	static Dictionary<string, int> m_nameDic;
	/// <summary>
	/// Code-to-name map, null until GetKeyByDefine first runs.
	/// </summary>
	static Dictionary<int, string> m_indexDic;
	public static int GetDefineByName(string _str)
	{
		// Each key is added once per map. Add throws on a duplicate key, so a new screen needs
		// both a new name and a new code.
		if(m_nameDic == null)
		{
			m_nameDic = new Dictionary<string, int>();
			m_nameDic.Add("Login" , Login);
			m_nameDic.Add("Match" , Match);
			m_nameDic.Add("GameUI" , GameUI);
			m_nameDic.Add("GameEndUI" , GameEndUI);
			m_nameDic.Add("Log" , Log);
			m_nameDic.Add("LevelChangeAnimation" , LevelChangeAnimation);
			m_nameDic.Add("GM" , GM);
			m_nameDic.Add("HintWindow" , HintWindow);
			m_nameDic.Add("LostFocus" , LostFocus);
			m_nameDic.Add("Emotion" , Emotion);
			m_nameDic.Add("SecureCenter" , SecureCenter);
			m_nameDic.Add("UIExchange" , UIExchange);
			m_nameDic.Add("ShopItem" , ShopItem);
			m_nameDic.Add("BuyFrame" , BuyFrame);
			m_nameDic.Add("Shop" , Shop);
			m_nameDic.Add("Battery" , Battery);
			m_nameDic.Add("SettingUI" , SettingUI);
			m_nameDic.Add("DeadUI" , DeadUI);
			m_nameDic.Add("WeaponItem" , WeaponItem);
			m_nameDic.Add("SelectWeapon" , SelectWeapon);
			m_nameDic.Add("SelectWeaponItem" , SelectWeaponItem);
			m_nameDic.Add("ShopPanel" , ShopPanel);
			m_nameDic.Add("Goods" , Goods);
			m_nameDic.Add("ShopTab" , ShopTab);
			m_nameDic.Add("GoodsInfo" , GoodsInfo);
			m_nameDic.Add("AddStarAnimation" , AddStarAnimation);
			m_nameDic.Add("StarItem" , StarItem);
			m_nameDic.Add("GetCoinPanel" , GetCoinPanel);
			m_nameDic.Add("Record" , Record);
		}
		// Matching is exact and case-sensitive: "Shop" gives 15, while "shop" gives -1.
		if(m_nameDic.ContainsKey(_str))
		return m_nameDic[_str];
		return -1;
	}
	
	public static string GetKeyByDefine(int _defineIndex)
	{
		if(m_indexDic == null)
		{
			m_indexDic = new Dictionary<int, string>();
			// Mirrors the name list, so GetKeyByDefine(GetDefineByName(name)) returns the same
			// name for each listed screen.
			m_indexDic.Add(Login,  "Login" );
			m_indexDic.Add(Match,  "Match" );
			m_indexDic.Add(GameUI,  "GameUI" );
			m_indexDic.Add(GameEndUI,  "GameEndUI" );
			m_indexDic.Add(Log,  "Log" );
			m_indexDic.Add(LevelChangeAnimation,  "LevelChangeAnimation" );
			m_indexDic.Add(GM,  "GM" );
			m_indexDic.Add(HintWindow,  "HintWindow" );
			m_indexDic.Add(LostFocus,  "LostFocus" );
			m_indexDic.Add(Emotion,  "Emotion" );
			m_indexDic.Add(SecureCenter,  "SecureCenter" );
			m_indexDic.Add(UIExchange,  "UIExchange" );
			m_indexDic.Add(ShopItem,  "ShopItem" );
			m_indexDic.Add(BuyFrame,  "BuyFrame" );
			m_indexDic.Add(Shop,  "Shop" );
			m_indexDic.Add(Battery,  "Battery" );
			m_indexDic.Add(SettingUI,  "SettingUI" );
			m_indexDic.Add(DeadUI,  "DeadUI" );
			m_indexDic.Add(WeaponItem,  "WeaponItem" );
			m_indexDic.Add(SelectWeapon,  "SelectWeapon" );
			m_indexDic.Add(SelectWeaponItem,  "SelectWeaponItem" );
			m_indexDic.Add(ShopPanel,  "ShopPanel" );
			m_indexDic.Add(Goods,  "Goods" );
			m_indexDic.Add(ShopTab,  "ShopTab" );
			m_indexDic.Add(GoodsInfo,  "GoodsInfo" );
			m_indexDic.Add(AddStarAnimation,  "AddStarAnimation" );
			m_indexDic.Add(StarItem,  "StarItem" );
			m_indexDic.Add(GetCoinPanel,  "GetCoinPanel" );
			m_indexDic.Add(Record,  "Record" );
		}
		// Code 0 or 30 returns an empty string rather than throwing.
		if(m_indexDic.ContainsKey(_defineIndex))
		return m_indexDic[_defineIndex];
		return string.Empty;
	}
	
}
