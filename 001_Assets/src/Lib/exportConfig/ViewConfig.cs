/*
 * Holds one view row from a config node. ReadOneNode parses id and six more integer columns with
 * StringUtils.StringToInt and the Color column with StringUtils.StringToColor; attribute names
 * match the field names without the m_ prefix. GetKey returns id. Values are set only by
 * ReadOneNode and are exposed through read-only properties.
 */
using lib.config;
using lib.config.configNode;
using lib.utils;
using UnityEngine;
namespace lib.exportConfig
{
    public class ViewConfig:AbsConfig
	{
		private  int m_id;
		private  int m_GoLeft;
		private  int m_GoRight;
		private  int m_GoUp;
		private  int m_GoDown;
		private  int m_Idle;
		private  int m_Attack;
		private  Color m_Color;
		
		public override void ReadOneNode( IConfigNode _node )
		{
			m_id = StringUtils.StringToInt( _node.ReadAttr("id"));
			m_GoLeft = StringUtils.StringToInt( _node.ReadAttr("GoLeft"));
			m_GoRight = StringUtils.StringToInt( _node.ReadAttr("GoRight"));
			m_GoUp = StringUtils.StringToInt( _node.ReadAttr("GoUp"));
			m_GoDown = StringUtils.StringToInt( _node.ReadAttr("GoDown"));
			m_Idle = StringUtils.StringToInt( _node.ReadAttr("Idle"));
			m_Attack = StringUtils.StringToInt( _node.ReadAttr("Attack"));
			// Color is a Unity struct, so the Color property returns a copy and callers cannot
			// change the stored value through it.
			m_Color = StringUtils.StringToColor( _node.ReadAttr("Color"));
		}
		
	   public override int GetKey()
		{
			return m_id;
		}
		
		public int id
		{
			get{
				return m_id;
			}
		}
		public int GoLeft
		{
			get{
				return m_GoLeft;
			}
		}
		public int GoRight
		{
			get{
				return m_GoRight;
			}
		}
		public int GoUp
		{
			get{
				return m_GoUp;
			}
		}
		public int GoDown
		{
			get{
				return m_GoDown;
			}
		}
		public int Idle
		{
			get{
				return m_Idle;
			}
		}
		public int Attack
		{
			get{
				return m_Attack;
			}
		}
		public Color Color
		{
			get{
				return m_Color;
			}
		}
	}
}
