/*
 * Holds one weapon skill row. ReadOneNode parses id, ExpAdd and Exp as ints with
 * StringUtils.StringToInt and keeps name as a raw string, and GetKey returns id so rows are keyed
 * by it.
 */
using lib.config;
using lib.config.configNode;
using lib.utils;
namespace lib.exportConfig
{
    public class WeaponSkillConfig:AbsConfig
	{
		private  int m_id;
		private  string m_name;
		private  int m_ExpAdd;
		private  int m_Exp;
		
		public override void ReadOneNode( IConfigNode _node )
		{
			m_id = StringUtils.StringToInt( _node.ReadAttr("id"));
			m_name = _node.ReadAttr("name");
			m_ExpAdd = StringUtils.StringToInt( _node.ReadAttr("ExpAdd"));
			m_Exp = StringUtils.StringToInt( _node.ReadAttr("Exp"));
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
		public string name
		{
			get{
				return m_name;
			}
		}
		public int ExpAdd
		{
			get{
				return m_ExpAdd;
			}
		}
		public int Exp
		{
			get{
				return m_Exp;
			}
		}
	}
}
