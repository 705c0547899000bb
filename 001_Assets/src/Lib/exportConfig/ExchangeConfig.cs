/*
 * Holds one exchange row. ReadOneNode parses id, effect and param to int, converts material into a
 * List<int>, and copies name, describe, icon and miniIcon as raw strings. GetKey returns id, and
 * the getters return the stored values unchanged.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;
using System.Collections.Generic;

namespace lib.exportConfig
{
	public class ExchangeConfig : AbsConfig {
		
		private int m_id;
		private string m_name;
		private string m_describe;
		private List<int> m_material;
		private int m_effect;
		private int m_param;
		private string m_icon;
		private string m_miniIcon;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_name=_node.ReadAttr("name");
			m_describe=_node.ReadAttr("describe");
			// material is the only list-valued attribute here; StringToIntList converts its text
			// into a list of ints.
			m_material=StringUtils.StringToIntList(_node.ReadAttr("material"));
			m_effect=StringUtils.StringToInt(_node.ReadAttr("effect"));
			m_param=StringUtils.StringToInt(_node.ReadAttr("param"));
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
        
		public string describe 
		{
		get{ return m_describe;} 
		}
        
		/// <summary>
		/// Returns the stored list reference, so a caller that modifies it changes this row's data
		/// in place.
		/// </summary>
		public List<int> material 
		{
		get{ return m_material;} 
		}
        
		public int effect 
		{
		get{ return m_effect;} 
		}
        
		public int param 
		{
		get{ return m_param;} 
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
