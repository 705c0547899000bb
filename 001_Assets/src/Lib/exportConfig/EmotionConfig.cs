/*
 * Holds one row that pairs an int id with a prefab string. ReadOneNode copies prefab from the node
 * unconverted, and GetKey also returns id as the key.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;

namespace lib.exportConfig
{
	public class EmotionConfig : AbsConfig {
		
		private int m_id;
		private string m_prefab;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_prefab=_node.ReadAttr("prefab");
		}
		
		public override int GetKey() {
			return m_id;
		}
        
		public int id 
		{
		get{ return m_id;} 
		}
        
		public string prefab 
		{
		get{ return m_prefab;} 
		}
    }
}
