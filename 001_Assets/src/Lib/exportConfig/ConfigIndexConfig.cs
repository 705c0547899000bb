/*
 * Holds one row that maps an id to three strings: ConfigIndex, localPos and netPos. ReadOneNode
 * copies these from the node unconverted. Only id is parsed to int, and GetKey returns it as the
 * key.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;

namespace lib.exportConfig
{
	public class ConfigIndexConfig : AbsConfig {
		
		private int m_id;
		private string m_ConfigIndex;
		private string m_localPos;
		private string m_netPos;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_ConfigIndex=_node.ReadAttr("ConfigIndex");
			m_localPos=_node.ReadAttr("localPos");
			m_netPos=_node.ReadAttr("netPos");
		}
		
		public override int GetKey() {
			return m_id;
		}
        
		public int id 
		{
		get{ return m_id;} 
		}
        
		public string ConfigIndex 
		{
		get{ return m_ConfigIndex;} 
		}
        
		public string localPos 
		{
		get{ return m_localPos;} 
		}
        
		public string netPos 
		{
		get{ return m_netPos;} 
		}
    }
}
