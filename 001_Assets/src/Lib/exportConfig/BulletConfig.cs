/*
 * Holds one bullet row read from a config node. ReadOneNode converts the numeric attributes to int
 * and turns subEmitterOnHit into a List<int>. It keeps prefab, hitEffect, icon, stopEffect and
 * natureStopEffect as raw strings. GetKey returns id, and every property is a getter over a field
 * set by that call, so the record reflects exactly the last node read.
 */
using UnityEngine;
using lib.config;
using lib.config.configNode;
using lib.utils;
using System.Collections.Generic;

namespace lib.exportConfig
{
	public class BulletConfig : AbsConfig {
		
		private int m_id;
		private string m_prefab;
		private string m_hitEffect;
		private string m_icon;
		private int m_tail;
		private int m_damage;
		private int m_pierce;
		private int m_speed;
		private int m_range;
		/// <summary>
		/// The only collection field. It holds whatever list StringUtils.StringToIntList returned
		/// for the attribute text.
		/// </summary>
		private List<int> m_subEmitterOnHit;
		private int m_lifeTime;
		private int m_size;
		private int m_distance;
		private int m_trace;
		private string m_stopEffect;
		private string m_natureStopEffect;

		public override void ReadOneNode(IConfigNode _node) {
			m_id=StringUtils.StringToInt(_node.ReadAttr("id"));
			m_prefab=_node.ReadAttr("prefab");
			m_hitEffect=_node.ReadAttr("hitEffect");
			m_icon=_node.ReadAttr("icon");
			m_tail=StringUtils.StringToInt(_node.ReadAttr("tail"));
			m_damage=StringUtils.StringToInt(_node.ReadAttr("damage"));
			m_pierce=StringUtils.StringToInt(_node.ReadAttr("pierce"));
			m_speed=StringUtils.StringToInt(_node.ReadAttr("speed"));
			m_range=StringUtils.StringToInt(_node.ReadAttr("range"));
			// Parsed as a list rather than a single int, so this one attribute can carry several
			// values in its string.
			m_subEmitterOnHit=StringUtils.StringToIntList(_node.ReadAttr("subEmitterOnHit"));
			m_lifeTime=StringUtils.StringToInt(_node.ReadAttr("lifeTime"));
			m_size=StringUtils.StringToInt(_node.ReadAttr("size"));
			m_distance=StringUtils.StringToInt(_node.ReadAttr("distance"));
			m_trace=StringUtils.StringToInt(_node.ReadAttr("trace"));
			m_stopEffect=_node.ReadAttr("stopEffect");
			m_natureStopEffect=_node.ReadAttr("natureStopEffect");
		}
		
		/// <summary>
		/// Rows are keyed by id only; the other fields play no part in the key.
		/// </summary>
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
        
		public string hitEffect 
		{
		get{ return m_hitEffect;} 
		}
        
		public string icon 
		{
		get{ return m_icon;} 
		}
        
		public int tail 
		{
		get{ return m_tail;} 
		}
        
		public int damage 
		{
		get{ return m_damage;} 
		}
        
		public int pierce 
		{
		get{ return m_pierce;} 
		}
        
		public int speed 
		{
		get{ return m_speed;} 
		}
        
		public int range 
		{
		get{ return m_range;} 
		}
        
		/// <summary>
		/// Returns the stored list itself, not a copy. Adding to it or removing from it changes
		/// this record for every other reader.
		/// </summary>
		public List<int> subEmitterOnHit 
		{
		get{ return m_subEmitterOnHit;} 
		}
        
		public int lifeTime 
		{
		get{ return m_lifeTime;} 
		}
        
		public int size 
		{
		get{ return m_size;} 
		}
        
		public int distance 
		{
		get{ return m_distance;} 
		}
        
		public int trace 
		{
		get{ return m_trace;} 
		}
        
		public string stopEffect 
		{
		get{ return m_stopEffect;} 
		}
        
		public string natureStopEffect 
		{
		get{ return m_natureStopEffect;} 
		}
    }
}
