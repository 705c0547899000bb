/*
 * Holds one weapon upgrade row. ReadOneNode parses all six columns as ints with
 * StringUtils.StringToInt, using attribute names spelled exactly like the fields minus m_, and
 * GetKey returns id. Values change only through another ReadOneNode call.
 */
using lib.config;
using lib.config.configNode;
using lib.utils;
namespace lib.exportConfig
{
    public class WeaponUpgradeConfig:AbsConfig
	{
		private  int m_id;
		private  int m_type;
		private  int m_Power;
		private  int m_Speed;
		private  int m_Count;
		private  int m_Weapon;
		
		public override void ReadOneNode( IConfigNode _node )
		{
			m_id = StringUtils.StringToInt( _node.ReadAttr("id"));
			m_type = StringUtils.StringToInt( _node.ReadAttr("type"));
			m_Power = StringUtils.StringToInt( _node.ReadAttr("Power"));
			m_Speed = StringUtils.StringToInt( _node.ReadAttr("Speed"));
			m_Count = StringUtils.StringToInt( _node.ReadAttr("Count"));
			m_Weapon = StringUtils.StringToInt( _node.ReadAttr("Weapon"));
		}
		
	   /// <summary>
	   /// Before ReadOneNode runs, the key is the int default 0.
	   /// </summary>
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
		public int type
		{
			get{
				return m_type;
			}
		}
		public int Power
		{
			get{
				return m_Power;
			}
		}
		public int Speed
		{
			get{
				return m_Speed;
			}
		}
		public int Count
		{
			get{
				return m_Count;
			}
		}
		public int Weapon
		{
			get{
				return m_Weapon;
			}
		}
	}
}
