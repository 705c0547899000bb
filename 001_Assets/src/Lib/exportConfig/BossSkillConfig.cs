/*
 * Holds one row of boss skill data. ReadOneNode fills every private field from the config node
 * attribute of the same name, and converts all of them to int except desc. GetKey exposes id as
 * the row's key for the AbsConfig base. After that call the public properties are read-only
 * getters over the stored values, so only another ReadOneNode call can change a record. Nothing
 * here checks the values against each other; for example, distanceMin may exceed distanceMax and
 * is kept exactly as converted.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;

namespace lib.exportConfig
{
	public class BossSkillConfig : AbsConfig {
		
		private int m_id;
		private int m_state;
		private string m_desc;
		private int m_distanceMin;
		private int m_distanceMax;
		private int m_rate;
		private int m_type;
		private int m_move;
		private int m_rangeType;
		private int m_offsetX;
		private int m_offsetY;
		private int m_param1;
		private int m_param2;
		private int m_nextSkill;
		private int m_action;
		private int m_time;
		private int m_realBullet;
		private int m_timePoint;
		private int m_damage;

		/// <summary>
		/// Must run before any property is read. Until then every int property returns 0 and desc
		/// returns null, which are the C# field defaults.
		/// </summary>
		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_state=StringUtils.StringToInt(_node.ReadAttr("state"));
			// desc keeps the raw attribute string with no conversion, so whatever ReadAttr returns
			// for a missing attribute is stored unchanged.
			m_desc=_node.ReadAttr("desc");
			m_distanceMin=StringUtils.StringToInt(_node.ReadAttr("distanceMin"));
			m_distanceMax=StringUtils.StringToInt(_node.ReadAttr("distanceMax"));
			m_rate=StringUtils.StringToInt(_node.ReadAttr("rate"));
			m_type=StringUtils.StringToInt(_node.ReadAttr("type"));
			m_move=StringUtils.StringToInt(_node.ReadAttr("move"));
			m_rangeType=StringUtils.StringToInt(_node.ReadAttr("rangeType"));
			m_offsetX=StringUtils.StringToInt(_node.ReadAttr("offsetX"));
			m_offsetY=StringUtils.StringToInt(_node.ReadAttr("offsetY"));
			m_param1=StringUtils.StringToInt(_node.ReadAttr("param1"));
			m_param2=StringUtils.StringToInt(_node.ReadAttr("param2"));
			m_nextSkill=StringUtils.StringToInt(_node.ReadAttr("nextSkill"));
			m_action=StringUtils.StringToInt(_node.ReadAttr("action"));
			m_time=StringUtils.StringToInt(_node.ReadAttr("time"));
			m_realBullet=StringUtils.StringToInt(_node.ReadAttr("realBullet"));
			m_timePoint=StringUtils.StringToInt(_node.ReadAttr("timePoint"));
			m_damage=StringUtils.StringToInt(_node.ReadAttr("damage"));
		}
		
		/// <summary>
		/// Returns id, so two rows with the same id produce the same key. How such a clash is
		/// handled is up to the caller of GetKey.
		/// </summary>
		public override int GetKey() {
			return m_id;
		}
        
		public int id 
		{
		get{ return m_id;} 
		}
        
		public int state 
		{
		get{ return m_state;} 
		}
        
		public string desc 
		{
		get{ return m_desc;} 
		}
        
		public int distanceMin 
		{
		get{ return m_distanceMin;} 
		}
        
		public int distanceMax 
		{
		get{ return m_distanceMax;} 
		}
        
		public int rate 
		{
		get{ return m_rate;} 
		}
        
		public int type 
		{
		get{ return m_type;} 
		}
        
		public int move 
		{
		get{ return m_move;} 
		}
        
		public int rangeType 
		{
		get{ return m_rangeType;} 
		}
        
		public int offsetX 
		{
		get{ return m_offsetX;} 
		}
        
		public int offsetY 
		{
		get{ return m_offsetY;} 
		}
        
		public int param1 
		{
		get{ return m_param1;} 
		}
        
		public int param2 
		{
		get{ return m_param2;} 
		}
        
		public int nextSkill 
		{
		get{ return m_nextSkill;} 
		}
        
		public int action 
		{
		get{ return m_action;} 
		}
        
		public int time 
		{
		get{ return m_time;} 
		}
        
		public int realBullet 
		{
		get{ return m_realBullet;} 
		}
        
		public int timePoint 
		{
		get{ return m_timePoint;} 
		}
        
		public int damage 
		{
		get{ return m_damage;} 
		}
    }
}
