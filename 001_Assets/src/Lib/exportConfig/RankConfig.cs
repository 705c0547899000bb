/*
 * Holds one rank row. ReadOneNode turns Star, AddRank and DelRank into List<int>, parses id to
 * int, and copies icon, name and desc as raw strings. GetKey returns id.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;
using System.Collections.Generic;

namespace lib.exportConfig
{
	public class RankConfig : AbsConfig {
		
		private int m_id;
		/// <summary>
		/// There are three list fields here, and nothing requires them to have equal length. Each
		/// keeps whatever StringToIntList produced.
		/// </summary>
		private List<int> m_Star;
		private List<int> m_AddRank;
		private List<int> m_DelRank;
		private string m_icon;
		private string m_name;
		private string m_desc;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_Star=StringUtils.StringToIntList(_node.ReadAttr("Star"));
			m_AddRank=StringUtils.StringToIntList(_node.ReadAttr("AddRank"));
			m_DelRank=StringUtils.StringToIntList(_node.ReadAttr("DelRank"));
			m_icon=_node.ReadAttr("icon");
			m_name=_node.ReadAttr("name");
			m_desc=_node.ReadAttr("desc");
		}
		
		public override int GetKey() {
			return m_id;
		}
        
		public int id 
		{
		get{ return m_id;} 
		}
        
		/// <summary>
		/// The list getters return the stored references, so a caller that edits Star, AddRank or
		/// DelRank changes this row in place.
		/// </summary>
		public List<int> Star 
		{
		get{ return m_Star;} 
		}
        
		public List<int> AddRank 
		{
		get{ return m_AddRank;} 
		}
        
		public List<int> DelRank 
		{
		get{ return m_DelRank;} 
		}
        
		public string icon 
		{
		get{ return m_icon;} 
		}
        
		public string name 
		{
		get{ return m_name;} 
		}
        
		public string desc 
		{
		get{ return m_desc;} 
		}
    }
}
