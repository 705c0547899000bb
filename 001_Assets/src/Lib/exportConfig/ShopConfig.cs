/*
 * Holds one shop row from a config node. ReadOneNode converts id and type with
 * StringUtils.StringToInt, converts item_list, price and unlock with StringToArray2D into jagged
 * int arrays, and keeps name and describe as read; GetKey returns id. The getters hand out the
 * stored arrays themselves, so changing an element changes the row.
 */
using lib.config;
using lib.config.configNode;
using lib.utils;
namespace lib.exportConfig
{
    public class ShopConfig:AbsConfig
	{
		private  int m_id;
		private  int[][] m_item_list;
		private  int[][] m_price;
		private  int[][] m_unlock;
		private  int m_type;
		private  string m_name;
		private  string m_describe;
		
		public override void ReadOneNode( IConfigNode _node )
		{
			m_id = StringUtils.StringToInt( _node.ReadAttr("id"));
			m_item_list = StringUtils.StringToArray2D( _node.ReadAttr("item_list"));
			m_price = StringUtils.StringToArray2D( _node.ReadAttr("price"));
			m_unlock = StringUtils.StringToArray2D( _node.ReadAttr("unlock"));
			m_type = StringUtils.StringToInt( _node.ReadAttr("type"));
			m_name = _node.ReadAttr("name");
			m_describe = _node.ReadAttr("describe");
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
		public int[][] item_list
		{
			get{
				return m_item_list;
			}
		}
		public int[][] price
		{
			get{
				return m_price;
			}
		}
		public int[][] unlock
		{
			get{
				return m_unlock;
			}
		}
		public int type
		{
			get{
				return m_type;
			}
		}
		public string name
		{
			get{
				return m_name;
			}
		}
		public string describe
		{
			get{
				return m_describe;
			}
		}
	}
}
