/*
 * Holds one error row. ReadOneNode parses id to int and copies ErrorType and ErrorExplain as raw
 * strings, both read under capitalised attribute names. GetKey returns id, so lookups go by that
 * number.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;

namespace lib.exportConfig
{
	public class ErrorConfig : AbsConfig {
		
		private int m_id;
		private string m_ErrorType;
		private string m_ErrorExplain;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_ErrorType=_node.ReadAttr("ErrorType");
			m_ErrorExplain=_node.ReadAttr("ErrorExplain");
		}
		
		public override int GetKey() {
			return m_id;
		}
        
		public int id 
		{
		get{ return m_id;} 
		}
        
		public string ErrorType 
		{
		get{ return m_ErrorType;} 
		}
        
		public string ErrorExplain 
		{
		get{ return m_ErrorExplain;} 
		}
    }
}
