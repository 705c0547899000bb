/*
 * Holds one item row. ReadOneNode parses id, levelLimit, single_flag, num, item_type1 and
 * item_type2 to int, and keeps name, image and param as raw strings. GetKey returns id as the key,
 * and the properties only expose the stored values.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;

namespace lib.exportConfig
{
	public class ItemConfig : AbsConfig {
		
		private int m_id;
		private string m_name;
		private string m_image;
		private int m_levelLimit;
		private int m_single_flag;
		private int m_num;
		private int m_item_type1;
		private int m_item_type2;
		/// <summary>
		/// Unlike the int param fields of the other config rows in this set, this one stays a
		/// string. Any structure inside it must be parsed by whoever reads it.
		/// </summary>
		private string m_param;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_name=_node.ReadAttr("name");
			m_image=_node.ReadAttr("image");
			m_levelLimit=StringUtils.StringToInt(_node.ReadAttr("levelLimit"));
			m_single_flag=StringUtils.StringToInt(_node.ReadAttr("single_flag"));
			m_num=StringUtils.StringToInt(_node.ReadAttr("num"));
			m_item_type1=StringUtils.StringToInt(_node.ReadAttr("item_type1"));
			m_item_type2=StringUtils.StringToInt(_node.ReadAttr("item_type2"));
			m_param=_node.ReadAttr("param");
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
        
		public string image 
		{
		get{ return m_image;} 
		}
        
		public int levelLimit 
		{
		get{ return m_levelLimit;} 
		}
        
		public int single_flag 
		{
		get{ return m_single_flag;} 
		}
        
		public int num 
		{
		get{ return m_num;} 
		}
        
		public int item_type1 
		{
		get{ return m_item_type1;} 
		}
        
		public int item_type2 
		{
		get{ return m_item_type2;} 
		}
        
		public string param 
		{
		get{ return m_param;} 
		}
    }
}
