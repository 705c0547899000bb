/*
 * Holds one monster point row. ReadOneNode parses id, RefreshTime and FirstRefresh to int and
 * monsterList to a List<int>, and GetKey returns id.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;
using System.Collections.Generic;

namespace lib.exportConfig
{
	public class MonsterPointConfig : AbsConfig {
		
		private int m_id;
		private List<int> m_monsterList;
		private int m_RefreshTime;
		private int m_FirstRefresh;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_monsterList=StringUtils.StringToIntList(_node.ReadAttr("monsterList"));
			m_RefreshTime=StringUtils.StringToInt(_node.ReadAttr("RefreshTime"));
			m_FirstRefresh=StringUtils.StringToInt(_node.ReadAttr("FirstRefresh"));
		}
		
		public override int GetKey() {
			return m_id;
		}
        
		public int id 
		{
		get{ return m_id;} 
		}
        
		/// <summary>
		/// Returns the stored list itself, so changes made through it alter this row for all
		/// readers.
		/// </summary>
		public List<int> monsterList 
		{
		get{ return m_monsterList;} 
		}
        
		public int RefreshTime 
		{
		get{ return m_RefreshTime;} 
		}
        
		public int FirstRefresh 
		{
		get{ return m_FirstRefresh;} 
		}
    }
}
