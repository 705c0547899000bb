/*
 * Holds one text row. ReadOneNode parses id to int and copies content verbatim, and GetKey returns
 * id so the text can be looked up by that number.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;

namespace lib.exportConfig
{
	public class GameTextConfig : AbsConfig {
		
		private int m_id;
		private string m_content;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_content=_node.ReadAttr("content");
		}
		
		public override int GetKey() {
			return m_id;
		}
        
		public int id 
		{
		get{ return m_id;} 
		}
        
		public string content 
		{
		get{ return m_content;} 
		}
    }
}
