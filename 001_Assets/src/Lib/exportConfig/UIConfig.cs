/*
 * Config row pairing an int id, which GetKey returns, with the prefab attribute kept as a raw
 * string.
 */
using lib.config;
using lib.config.configNode;
using lib.utils;
namespace lib.exportConfig
{
    public class UIConfig:AbsConfig
	{
		private  int m_id;
		private  string m_prefab;
		
		public override void ReadOneNode( IConfigNode _node )
		{
			m_id = StringUtils.StringToInt( _node.ReadAttr("id"));
			m_prefab = _node.ReadAttr("prefab");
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
		public string prefab
		{
			get{
				return m_prefab;
			}
		}
	}
}
