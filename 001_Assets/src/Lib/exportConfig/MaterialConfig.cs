/*
 * Holds one material row. ReadOneNode parses id to int and copies name, icon and miniIcon as raw
 * strings, and GetKey returns id so the row is found by that number.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;

namespace lib.exportConfig
{
	public class MaterialConfig : AbsConfig {
		
		private int m_id;
		private string m_name;
		private string m_icon;
		private string m_miniIcon;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_name=_node.ReadAttr("name");
			m_icon=_node.ReadAttr("icon");
			m_miniIcon=_node.ReadAttr("miniIcon");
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
        
		public string icon 
		{
		get{ return m_icon;} 
		}
        
		public string miniIcon 
		{
		get{ return m_miniIcon;} 
		}
    }
}
