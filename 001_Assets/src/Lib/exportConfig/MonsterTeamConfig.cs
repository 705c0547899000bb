/*
 * Holds one monster team row. ReadOneNode parses id, FollowType, count, posType, param1 and param2
 * to int and keeps Leader and Follow as raw strings, and GetKey returns id. Leader and Follow are
 * stored as text rather than ints, so whoever reads them must convert any numbers or lists inside
 * them.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;

namespace lib.exportConfig
{
	public class MonsterTeamConfig : AbsConfig {
		
		private int m_id;
		private string m_Leader;
		private string m_Follow;
		private int m_FollowType;
		private int m_count;
		private int m_posType;
		private int m_param1;
		private int m_param2;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_Leader=_node.ReadAttr("Leader");
			m_Follow=_node.ReadAttr("Follow");
			m_FollowType=StringUtils.StringToInt(_node.ReadAttr("FollowType"));
			m_count=StringUtils.StringToInt(_node.ReadAttr("count"));
			m_posType=StringUtils.StringToInt(_node.ReadAttr("posType"));
			m_param1=StringUtils.StringToInt(_node.ReadAttr("param1"));
			m_param2=StringUtils.StringToInt(_node.ReadAttr("param2"));
		}
		
		public override int GetKey() {
			return m_id;
		}
        
		public int id 
		{
		get{ return m_id;} 
		}
        
		public string Leader 
		{
		get{ return m_Leader;} 
		}
        
		public string Follow 
		{
		get{ return m_Follow;} 
		}
        
		public int FollowType 
		{
		get{ return m_FollowType;} 
		}
        
		public int count 
		{
		get{ return m_count;} 
		}
        
		public int posType 
		{
		get{ return m_posType;} 
		}
        
		public int param1 
		{
		get{ return m_param1;} 
		}
        
		public int param2 
		{
		get{ return m_param2;} 
		}
    }
}
