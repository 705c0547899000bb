/*
 * Holds one game event row. ReadOneNode converts id, time, monMin, monMax and Mark to int and
 * appearWeight to a List<int>. It passes killScore through StringToNumber into a float. GetKey
 * then uses id as the key. Nothing ties monMin to monMax; both are stored as read.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;
using System.Collections.Generic;

namespace lib.exportConfig
{
	public class GameEventConfig : AbsConfig {
		
		private int m_id;
		private int m_time;
		private int m_monMin;
		private int m_monMax;
		private List<int> m_appearWeight;
		private float m_killScore;
		private int m_Mark;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_time=StringUtils.StringToInt(_node.ReadAttr("time"));
			m_monMin=StringUtils.StringToInt(_node.ReadAttr("monMin"));
			m_monMax=StringUtils.StringToInt(_node.ReadAttr("monMax"));
			m_appearWeight=StringUtils.StringToIntList(_node.ReadAttr("appearWeight"));
			// killScore is the only fractional value here, so it goes through StringToNumber
			// instead of StringToInt.
			m_killScore=StringUtils.StringToNumber(_node.ReadAttr("killScore"));
			m_Mark=StringUtils.StringToInt(_node.ReadAttr("Mark"));
		}
		
		public override int GetKey() {
			return m_id;
		}
        
		public int id 
		{
		get{ return m_id;} 
		}
        
		public int time 
		{
		get{ return m_time;} 
		}
        
		public int monMin 
		{
		get{ return m_monMin;} 
		}
        
		public int monMax 
		{
		get{ return m_monMax;} 
		}
        
		public List<int> appearWeight 
		{
		get{ return m_appearWeight;} 
		}
        
		public float killScore 
		{
		get{ return m_killScore;} 
		}
        
		public int Mark 
		{
		get{ return m_Mark;} 
		}
    }
}
