/*
 * Holds one buff row. ReadOneNode copies id, type, param and weight as ints and icon and
 * prefabName as raw strings. GetKey returns id, and the getters return only what that call stored.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;

namespace lib.exportConfig
{
	public class BuffConfig : AbsConfig {
		
		private int m_id;
		private int m_type;
		private int m_param;
		private string m_icon;
		private string m_prefabName;
		private int m_weight;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_type=StringUtils.StringToInt(_node.ReadAttr("type"));
			m_param=StringUtils.StringToInt(_node.ReadAttr("param"));
			m_icon=_node.ReadAttr("icon");
			m_prefabName=_node.ReadAttr("prefabName");
			m_weight=StringUtils.StringToInt(_node.ReadAttr("weight"));
		}
		
		/// <summary>
		/// The key is id alone, so buff rows with equal ids yield equal keys.
		/// </summary>
		public override int GetKey() {
			return m_id;
		}
        
		public int id 
		{
		get{ return m_id;} 
		}
        
		public int type 
		{
		get{ return m_type;} 
		}
        
		public int param 
		{
		get{ return m_param;} 
		}
        
		public string icon 
		{
		get{ return m_icon;} 
		}
        
		public string prefabName 
		{
		get{ return m_prefabName;} 
		}
        
		public int weight 
		{
		get{ return m_weight;} 
		}
    }
}
