/*
 * Holds one monster row read from a config node. ReadOneNode fills all fields in one pass: most
 * attributes become ints and StringToColor turns color into a Unity Color. Drop, RewardDrop and
 * RewardArr become List<int>, and name and monsterView stay raw strings. GetKey returns id as the
 * key, and the getters return the stored values, so a row changes only through another ReadOneNode
 * call.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;
using System.Collections.Generic;

namespace lib.exportConfig
{
	public class MonsterConfig : AbsConfig {
		
		private int m_id;
		private string m_name;
		private string m_monsterView;
		/// <summary>
		/// Color is a value type, so the color getter hands out a copy and callers cannot alter the
		/// stored colour through it.
		/// </summary>
		private Color m_color;
		private int m_HP;
		private int m_reward;
		private int m_ATK;
		private int m_DropRate;
		private List<int> m_Drop;
		private List<int> m_RewardDrop;
		private List<int> m_RewardArr;
		private int m_atkRange;
		private int m_range;
		private int m_imgSize;
		private int m_searchRange;
		private int m_viewRange;
		private int m_speed;
		private int m_AppearRate;
		private int m_Child;
		private int m_CreateTime;
		private int m_DefaultAI;
		private int m_hasBlock;

		/// <summary>
		/// Must be called before any property is read. Until then ints read 0, strings and lists
		/// read null, and color is the default Color with all channels zero.
		/// </summary>
		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_name=_node.ReadAttr("name");
			m_monsterView=_node.ReadAttr("monsterView");
			// The colour text is parsed once here, so readers of color never repeat the
			// conversion.
			m_color=StringUtils.StringToColor(_node.ReadAttr("color"));
			m_HP=StringUtils.StringToInt(_node.ReadAttr("HP"));
			m_reward=StringUtils.StringToInt(_node.ReadAttr("reward"));
			m_ATK=StringUtils.StringToInt(_node.ReadAttr("ATK"));
			m_DropRate=StringUtils.StringToInt(_node.ReadAttr("DropRate"));
			// Each of these three attributes holds several ints and is stored as its own list.
			m_Drop=StringUtils.StringToIntList(_node.ReadAttr("Drop"));
			m_RewardDrop=StringUtils.StringToIntList(_node.ReadAttr("RewardDrop"));
			m_RewardArr=StringUtils.StringToIntList(_node.ReadAttr("RewardArr"));
			m_atkRange=StringUtils.StringToInt(_node.ReadAttr("atkRange"));
			m_range=StringUtils.StringToInt(_node.ReadAttr("range"));
			m_imgSize=StringUtils.StringToInt(_node.ReadAttr("imgSize"));
			m_searchRange=StringUtils.StringToInt(_node.ReadAttr("searchRange"));
			m_viewRange=StringUtils.StringToInt(_node.ReadAttr("viewRange"));
			m_speed=StringUtils.StringToInt(_node.ReadAttr("speed"));
			m_AppearRate=StringUtils.StringToInt(_node.ReadAttr("AppearRate"));
			m_Child=StringUtils.StringToInt(_node.ReadAttr("Child"));
			m_CreateTime=StringUtils.StringToInt(_node.ReadAttr("CreateTime"));
			m_DefaultAI=StringUtils.StringToInt(_node.ReadAttr("DefaultAI"));
			m_hasBlock=StringUtils.StringToInt(_node.ReadAttr("hasBlock"));
		}
		
		/// <summary>
		/// Keyed by id alone; the other fields play no part in the key.
		/// </summary>
		public override int GetKey() {
			return m_id;
		}
        
		public int id 
		{
		get{ return m_id;} 
		}
        
		public string name 
		{
		get{ return m_name;} 
		}
        
		public string monsterView 
		{
		get{ return m_monsterView;} 
		}
        
		public Color color 
		{
		get{ return m_color;} 
		}
        
		public int HP 
		{
		get{ return m_HP;} 
		}
        
		public int reward 
		{
		get{ return m_reward;} 
		}
        
		public int ATK 
		{
		get{ return m_ATK;} 
		}
        
		public int DropRate 
		{
		get{ return m_DropRate;} 
		}
        
		/// <summary>
		/// Drop, RewardDrop and RewardArr return the stored list references, so changes a caller
		/// makes are seen by every other reader of this row.
		/// </summary>
		public List<int> Drop 
		{
		get{ return m_Drop;} 
		}
        
		public List<int> RewardDrop 
		{
		get{ return m_RewardDrop;} 
		}
        
		public List<int> RewardArr 
		{
		get{ return m_RewardArr;} 
		}
        
		public int atkRange 
		{
		get{ return m_atkRange;} 
		}
        
		public int range 
		{
		get{ return m_range;} 
		}
        
		public int imgSize 
		{
		get{ return m_imgSize;} 
		}
        
		public int searchRange 
		{
		get{ return m_searchRange;} 
		}
        
		public int viewRange 
		{
		get{ return m_viewRange;} 
		}
        
		public int speed 
		{
		get{ return m_speed;} 
		}
        
		public int AppearRate 
		{
		get{ return m_AppearRate;} 
		}
        
		public int Child 
		{
		get{ return m_Child;} 
		}
        
		public int CreateTime 
		{
		get{ return m_CreateTime;} 
		}
        
		public int DefaultAI 
		{
		get{ return m_DefaultAI;} 
		}
        
		public int hasBlock 
		{
		get{ return m_hasBlock;} 
		}
    }
}
