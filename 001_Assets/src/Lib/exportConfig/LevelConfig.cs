/*
 * Holds one level row. ReadOneNode parses id, titleLevel, Level, AddedExp and TotalExp to int and
 * copies name as a string, and GetKey returns id. The key is id, not Level, so a lookup by level
 * number matches only when the data gives both the same value.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;

namespace lib.exportConfig
{
	public class LevelConfig : AbsConfig {
		
		private int m_id;
		private string m_name;
		private int m_titleLevel;
		private int m_Level;
		private int m_AddedExp;
		private int m_TotalExp;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_name=_node.ReadAttr("name");
			m_titleLevel=StringUtils.StringToInt(_node.ReadAttr("titleLevel"));
			m_Level=StringUtils.StringToInt(_node.ReadAttr("Level"));
			m_AddedExp=StringUtils.StringToInt(_node.ReadAttr("AddedExp"));
			m_TotalExp=StringUtils.StringToInt(_node.ReadAttr("TotalExp"));
		}
		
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
        
		public int titleLevel 
		{
		get{ return m_titleLevel;} 
		}
        
		public int Level 
		{
		get{ return m_Level;} 
		}
        
		public int AddedExp 
		{
		get{ return m_AddedExp;} 
		}
        
		public int TotalExp 
		{
		get{ return m_TotalExp;} 
		}
    }
}
