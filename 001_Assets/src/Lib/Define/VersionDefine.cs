/*
 * Groups three per-instance version numbers with the names of assets, bundles and config files;
 * only ResourceXmlName is a mutable static, the rest are constants.
 */
namespace Lib.Define
{
	public class VersionDefine
	{
		public int LoaderVerison = 100;
		public int GameVersion = 100;
		public int ResourceVersion = 100;

		public static string ResourceXmlName = "AssetsVersion";
		public const string StreamingAssetsVersion = "StreamingAssetsVersion";
		public const string ShaderAssets = "Assets/Shader";
		public const string ConfigABName = "cfg";
		public const string Version = "version";
		public const string LoginServerXml = "login_server_cfg";
	}
}
