/*
 * Maps between the names and integer values of a fixed set of config-category constants, in both
 * directions. Each direction has its own dictionary. That dictionary is filled on the first call
 * of its lookup method and reused afterward, so the two tables are independent and either may be
 * built first. Unknown input returns a sentinel instead of throwing: -1 from name lookup and an
 * empty string from value lookup.
 */
using System.Collections.Generic;

public class ConfigIndex
{
    /// <summary>
    /// The values run 1 through 25 with no gaps and no repeats. Each must stay unique, because the
    /// value-to-name table uses them as dictionary keys and a repeated value would make its first
    /// build throw.
    /// </summary>
    public const int ResourcePos = 1;
    public const int Bullet = 2;
    public const int Weapon = 3;
    public const int Error = 4;
    public const int UI = 5;
    public const int Monster = 6;
    public const int MonsterTeam = 7;
    public const int GameEvent = 8;
    public const int Buff = 9;
    public const int Rank = 10;
    public const int View = 11;
    public const int Sequence = 12;
    public const int GameText = 13;
    public const int Sound = 14;
    public const int Emotion = 15;
    public const int WeaponUpgrade = 16;
    public const int BossSkill = 17;
    public const int RealBullet = 18;
    public const int MonsterPoint = 19;
    public const int Material = 20;
    public const int Exchange = 21;
    public const int LevelConfig = 22;
    public const int WeaponSkillConfig = 23;
    public const int Shop = 24;
    public const int Item = 25;
    /// <summary>
    /// Name-to-value table, null until the first GetDefineByName call builds it.
    /// </summary>
    private static Dictionary<string, int>   m_nameDic;
    /// <summary>
    /// Value-to-name table, null until the first GetKeyByDefine call builds it.
    /// </summary>
    private static Dictionary<int, string>   m_indexDic;
    /// <summary>
    /// Returns the constant whose name exactly matches _str using the dictionary's default
    /// case-sensitive comparison, so "Bullet" gives 2 but "bullet" gives -1. A null _str makes
    /// ContainsKey throw.
    /// </summary>
    public static int GetDefineByName(string _str)
    {
        if(m_nameDic == null)
        {
            m_nameDic = new Dictionary<string, int>();
            m_nameDic.Add("ResourcePos", ResourcePos);
            m_nameDic.Add("Bullet", Bullet);
            m_nameDic.Add("Weapon", Weapon);
            m_nameDic.Add("Error", Error);
            m_nameDic.Add("UI", UI);
            m_nameDic.Add("Monster", Monster);
            m_nameDic.Add("MonsterTeam", MonsterTeam);
            m_nameDic.Add("GameEvent", GameEvent);
            m_nameDic.Add("Buff", Buff);
            m_nameDic.Add("Rank", Rank);
            m_nameDic.Add("View", View);
            m_nameDic.Add("Sequence", Sequence);
            // The qualified name still refers to this class's constant 13, not to the separate
            // GameText class.
            m_nameDic.Add("GameText", ConfigIndex.GameText);
            m_nameDic.Add("Sound", Sound);
            m_nameDic.Add("Emotion", Emotion);
            m_nameDic.Add("WeaponUpgrade", WeaponUpgrade);
            m_nameDic.Add("BossSkill", BossSkill);
            m_nameDic.Add("RealBullet", RealBullet);
            m_nameDic.Add("MonsterPoint", MonsterPoint);
            m_nameDic.Add("Material", Material);
            m_nameDic.Add("Exchange", Exchange);
            m_nameDic.Add("LevelConfig", LevelConfig);
            m_nameDic.Add("WeaponSkillConfig", WeaponSkillConfig);
            m_nameDic.Add("Shop", Shop);
            m_nameDic.Add("Item", Item);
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
    /// Reverse of GetDefineByName: for example 18 returns "RealBullet", while 0, 26 or any negative
    /// value returns string.Empty.
    /// </summary>
    public static string GetKeyByDefine(int _defineIndex)
    {
        if(m_indexDic == null)
        {
            m_indexDic = new Dictionary<int, string>();
            m_indexDic.Add(ResourcePos, "ResourcePos");
            m_indexDic.Add(Bullet, "Bullet");
            m_indexDic.Add(Weapon, "Weapon");
            m_indexDic.Add(Error, "Error");
            m_indexDic.Add(UI, "UI");
            m_indexDic.Add(Monster, "Monster");
            m_indexDic.Add(MonsterTeam, "MonsterTeam");
            m_indexDic.Add(GameEvent, "GameEvent");
            m_indexDic.Add(Buff, "Buff");
            m_indexDic.Add(Rank, "Rank");
            m_indexDic.Add(View, "View");
            m_indexDic.Add(Sequence, "Sequence");
            m_indexDic.Add(ConfigIndex.GameText, "GameText");
            m_indexDic.Add(Sound, "Sound");
            m_indexDic.Add(Emotion, "Emotion");
            m_indexDic.Add(WeaponUpgrade, "WeaponUpgrade");
            m_indexDic.Add(BossSkill, "BossSkill");
            m_indexDic.Add(RealBullet, "RealBullet");
            m_indexDic.Add(MonsterPoint, "MonsterPoint");
            m_indexDic.Add(Material, "Material");
            m_indexDic.Add(Exchange, "Exchange");
            m_indexDic.Add(LevelConfig, "LevelConfig");
            m_indexDic.Add(WeaponSkillConfig, "WeaponSkillConfig");
            m_indexDic.Add(Shop, "Shop");
            m_indexDic.Add(Item, "Item");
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
