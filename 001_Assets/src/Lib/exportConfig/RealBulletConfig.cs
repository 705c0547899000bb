/*
 * Holds one row of projectile data. ReadOneNode parses id and the movement, damage and hit values
 * to int, turns color into a Unity Color with StringToColor, and keeps monsterView as a string.
 * GetKey returns id. Several fields mirror MonsterConfig's and are read under the same attribute
 * names: monsterView, color, speed, range and HP.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;

namespace lib.exportConfig
{
	public class RealBulletConfig : AbsConfig {
		
		private int m_id;
		private string m_monsterView;
		/// <summary>
		/// Since Color is a struct, the color getter returns it by value, so callers get a copy.
		/// </summary>
		private Color m_color;
		private int m_moveType;
		private int m_speed;
		private int m_hitRange;
		private int m_damage;
		private int m_effect;
		private int m_range;
		private int m_canBeHit;
		private int m_HP;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_monsterView=_node.ReadAttr("monsterView");
			m_color=StringUtils.StringToColor(_node.ReadAttr("color"));
			m_moveType=StringUtils.StringToInt(_node.ReadAttr("moveType"));
			m_speed=StringUtils.StringToInt(_node.ReadAttr("speed"));
			m_hitRange=StringUtils.StringToInt(_node.ReadAttr("hitRange"));
			m_damage=StringUtils.StringToInt(_node.ReadAttr("damage"));
			m_effect=StringUtils.StringToInt(_node.ReadAttr("effect"));
			m_range=StringUtils.StringToInt(_node.ReadAttr("range"));
			// canBeHit is stored as an int, not a bool, so it keeps whatever number the data
			// holds.
			m_canBeHit=StringUtils.StringToInt(_node.ReadAttr("canBeHit"));
			m_HP=StringUtils.StringToInt(_node.ReadAttr("HP"));
		}
		
		public override int GetKey() {
			return m_id;
		}
        
		public int id 
		{
		get{ return m_id;} 
		}
        
		public string monsterView 
		{
		get{ return m_monsterView;} 
		}
        
		public Color color 
		{
		get{ return m_color;} 
		}
        
		public int moveType 
		{
		get{ return m_moveType;} 
		}
        
		public int speed 
		{
		get{ return m_speed;} 
		}
        
		public int hitRange 
		{
		get{ return m_hitRange;} 
		}
        
		public int damage 
		{
		get{ return m_damage;} 
		}
        
		public int effect 
		{
		get{ return m_effect;} 
		}
        
		public int range 
		{
		get{ return m_range;} 
		}
        
		public int canBeHit 
		{
		get{ return m_canBeHit;} 
		}
        
		public int HP 
		{
		get{ return m_HP;} 
		}
    }
}
