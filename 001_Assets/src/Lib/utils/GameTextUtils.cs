/*
 * Returns the content of the GameText config entry with the given id from the ConfigManager
 * singleton.
 */
using lib.config;
using lib.exportConfig;
using lib.singleton;

namespace lib.utils
{
	public class GameTextUtils
	{
		public static string GetGameText(int _id)
		{
			GameTextConfig gameText = Singleton<ConfigManager>.instance.GetConfigByKey<GameTextConfig>(ConfigIndex.GameText, _id);
			return gameText.content;
		}
	}
}
