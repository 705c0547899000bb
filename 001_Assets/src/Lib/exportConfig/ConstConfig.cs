/*
 * Reads only the id attribute from a node into an int, and returns it both as the key and through
 * the id getter.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;

namespace lib.exportConfig
{
	public class ConstConfig : AbsConfig {
		
		private int m_id;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
		}
		
		public override int GetKey() {
			return m_id;
		}
        
		public int id 
		{
		get{ return m_id;} 
		}
    }
}
