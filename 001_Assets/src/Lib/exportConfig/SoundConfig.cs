/*
 * Config row pairing an int id, which GetKey returns, with the url attribute kept as a raw string.
 */
using lib.config;
using lib.config.configNode;
using lib.utils;
namespace lib.exportConfig
{
    public class SoundConfig:AbsConfig
	{
		private  int m_id;
		private  string m_url;
		
		public override void ReadOneNode( IConfigNode _node )
		{
			m_id = StringUtils.StringToInt( _node.ReadAttr("id"));
			m_url = _node.ReadAttr("url");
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
		public string url
		{
			get{
				return m_url;
			}
		}
	}
}
