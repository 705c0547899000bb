/*
 * Holds one weapon row from a config node. ReadOneNode reads each attribute whose name is the
 * field name minus the m_ prefix, case included. It converts 21 numeric columns with
 * StringUtils.StringToInt and keeps 6 text columns as raw strings. GetKey returns id, so rows are
 * keyed by it. Fields are private and assigned only in ReadOneNode, so the read-only properties
 * are the sole way to reach them.
 */
using lib.config;
using lib.config.configNode;
using lib.utils;
namespace lib.exportConfig
{
    public class WeaponConfig:AbsConfig
	{
		private  int m_id;
		private  string m_name;
		private  string m_shotName;
		private  int m_level;
		private  string m_bulletIcon;
		private  string m_icon;
		private  int m_sound;
		private  string m_playerView;
		private  int m_cd;
		private  int m_time;
		private  string m_bulletType;
		private  int m_count;
		private  int m_distribution;
		private  int m_angleRange;
		private  int m_angleRange2;
		private  int m_size;
		private  int m_sizeRange;
		private  int m_speedRange;
		private  int m_recoil;
		private  int m_recover;
		private  int m_minOffset;
		private  int m_maxOffset;
		private  int m_distanceOffsetX;
		private  int m_distanceOffsetY;
		private  int m_BulletCount;
		private  int m_ExchangeTime;
		private  int m_OneShoot;
		
		/// <summary>
		/// Reads every column on each call and overwrites all fields, so calling it again on the
		/// same instance replaces the whole row rather than merging into it.
		/// </summary>
		public override void ReadOneNode( IConfigNode _node )
		{
			m_id = StringUtils.StringToInt( _node.ReadAttr("id"));
			// The text columns name, shotName, bulletIcon, icon, playerView and bulletType are
			// stored exactly as ReadAttr returns them, with no trimming or conversion.
			m_name = _node.ReadAttr("name");
			m_shotName = _node.ReadAttr("shotName");
			m_level = StringUtils.StringToInt( _node.ReadAttr("level"));
			m_bulletIcon = _node.ReadAttr("bulletIcon");
			m_icon = _node.ReadAttr("icon");
			// sound is parsed as an integer, unlike the icon and view columns around it, which
			// stay strings.
			m_sound = StringUtils.StringToInt( _node.ReadAttr("sound"));
			m_playerView = _node.ReadAttr("playerView");
			m_cd = StringUtils.StringToInt( _node.ReadAttr("cd"));
			m_time = StringUtils.StringToInt( _node.ReadAttr("time"));
			m_bulletType = _node.ReadAttr("bulletType");
			m_count = StringUtils.StringToInt( _node.ReadAttr("count"));
			m_distribution = StringUtils.StringToInt( _node.ReadAttr("distribution"));
			m_angleRange = StringUtils.StringToInt( _node.ReadAttr("angleRange"));
			m_angleRange2 = StringUtils.StringToInt( _node.ReadAttr("angleRange2"));
			m_size = StringUtils.StringToInt( _node.ReadAttr("size"));
			m_sizeRange = StringUtils.StringToInt( _node.ReadAttr("sizeRange"));
			m_speedRange = StringUtils.StringToInt( _node.ReadAttr("speedRange"));
			m_recoil = StringUtils.StringToInt( _node.ReadAttr("recoil"));
			m_recover = StringUtils.StringToInt( _node.ReadAttr("recover"));
			// minOffset and maxOffset are read independently; nothing here checks that minOffset
			// does not exceed maxOffset.
			m_minOffset = StringUtils.StringToInt( _node.ReadAttr("minOffset"));
			m_maxOffset = StringUtils.StringToInt( _node.ReadAttr("maxOffset"));
			m_distanceOffsetX = StringUtils.StringToInt( _node.ReadAttr("distanceOffsetX"));
			m_distanceOffsetY = StringUtils.StringToInt( _node.ReadAttr("distanceOffsetY"));
			// BulletCount, ExchangeTime and OneShoot use capitalised attribute names, so the
			// source columns must be spelled the same way.
			m_BulletCount = StringUtils.StringToInt( _node.ReadAttr("BulletCount"));
			m_ExchangeTime = StringUtils.StringToInt( _node.ReadAttr("ExchangeTime"));
			m_OneShoot = StringUtils.StringToInt( _node.ReadAttr("OneShoot"));
		}
		
	   /// <summary>
	   /// Returns the id parsed in ReadOneNode, so the key means something only after that call has
	   /// run; before it, the field holds the int default 0.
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
		public string name
		{
			get{
				return m_name;
			}
		}
		public string shotName
		{
			get{
				return m_shotName;
			}
		}
		public int level
		{
			get{
				return m_level;
			}
		}
		public string bulletIcon
		{
			get{
				return m_bulletIcon;
			}
		}
		public string icon
		{
			get{
				return m_icon;
			}
		}
		public int sound
		{
			get{
				return m_sound;
			}
		}
		public string playerView
		{
			get{
				return m_playerView;
			}
		}
		public int cd
		{
			get{
				return m_cd;
			}
		}
		public int time
		{
			get{
				return m_time;
			}
		}
		public string bulletType
		{
			get{
				return m_bulletType;
			}
		}
		public int count
		{
			get{
				return m_count;
			}
		}
		public int distribution
		{
			get{
				return m_distribution;
			}
		}
		public int angleRange
		{
			get{
				return m_angleRange;
			}
		}
		public int angleRange2
		{
			get{
				return m_angleRange2;
			}
		}
		public int size
		{
			get{
				return m_size;
			}
		}
		public int sizeRange
		{
			get{
				return m_sizeRange;
			}
		}
		public int speedRange
		{
			get{
				return m_speedRange;
			}
		}
		public int recoil
		{
			get{
				return m_recoil;
			}
		}
		public int recover
		{
			get{
				return m_recover;
			}
		}
		public int minOffset
		{
			get{
				return m_minOffset;
			}
		}
		public int maxOffset
		{
			get{
				return m_maxOffset;
			}
		}
		public int distanceOffsetX
		{
			get{
				return m_distanceOffsetX;
			}
		}
		public int distanceOffsetY
		{
			get{
				return m_distanceOffsetY;
			}
		}
		public int BulletCount
		{
			get{
				return m_BulletCount;
			}
		}
		public int ExchangeTime
		{
			get{
				return m_ExchangeTime;
			}
		}
		public int OneShoot
		{
			get{
				return m_OneShoot;
			}
		}
	}
}
