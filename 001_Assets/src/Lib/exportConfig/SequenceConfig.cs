/*
 * Holds one sequence row. ReadOneNode parses id, titleX, titleY, face and frame to int and action
 * to a List<int>. It passes width, height and heightScale through StringToNumber into floats and
 * keeps image as a string. GetKey returns id.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;
using System.Collections.Generic;

namespace lib.exportConfig
{
	public class SequenceConfig : AbsConfig {
		
		private int m_id;
		private string m_image;
		private int m_titleX;
		private int m_titleY;
		private int m_face;
		private List<int> m_action;
		private int m_frame;
		/// <summary>
		/// The three size fields are floats, so they go through StringToNumber instead of
		/// StringToInt and can keep fractional values.
		/// </summary>
		private float m_width;
		private float m_height;
		private float m_heightScale;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_image=_node.ReadAttr("image");
			m_titleX=StringUtils.StringToInt(_node.ReadAttr("titleX"));
			m_titleY=StringUtils.StringToInt(_node.ReadAttr("titleY"));
			m_face=StringUtils.StringToInt(_node.ReadAttr("face"));
			// action holds several ints in one attribute. frame is a separate single value, and
			// nothing here checks it against the list's length.
			m_action=StringUtils.StringToIntList(_node.ReadAttr("action"));
			m_frame=StringUtils.StringToInt(_node.ReadAttr("frame"));
			m_width=StringUtils.StringToNumber(_node.ReadAttr("width"));
			m_height=StringUtils.StringToNumber(_node.ReadAttr("height"));
			m_heightScale=StringUtils.StringToNumber(_node.ReadAttr("heightScale"));
		}
		
		public override int GetKey() {
			return m_id;
		}
        
		public int id 
		{
		get{ return m_id;} 
		}
        
		public string image 
		{
		get{ return m_image;} 
		}
        
		public int titleX 
		{
		get{ return m_titleX;} 
		}
        
		public int titleY 
		{
		get{ return m_titleY;} 
		}
        
		public int face 
		{
		get{ return m_face;} 
		}
        
		public List<int> action 
		{
		get{ return m_action;} 
		}
        
		public int frame 
		{
		get{ return m_frame;} 
		}
        
		public float width 
		{
		get{ return m_width;} 
		}
        
		public float height 
		{
		get{ return m_height;} 
		}
        
		public float heightScale 
		{
		get{ return m_heightScale;} 
		}
    }
}
