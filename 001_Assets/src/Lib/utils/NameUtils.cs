/*
 * Static helpers for display text: random player names, streak titles with matching rich-text
 * colours, colours for levels and a random tip. The title, description and title-colour lists run
 * in parallel, index for index. The getters map a count onto them by subtracting 3 and clamping at
 * the top. Tips are read once from game text config and kept for the life of the process.
 */
using Assets.Scripts.UI.RoleData;
using lib.config;
using lib.exportConfig;
using lib.singleton;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 1591
namespace lib.utils
{
  public   class NameUtils
    {
        private static List<string> defaultName3;
        private static List<string> mReason;

        /// <summary>
        /// Reseeds Unity's random generator from the clock before drawing, which replaces any seed
        /// set earlier; RandomName2 draws from the current generator state instead.
        /// </summary>
        public static string RandomOneName()
        {
            RandomUtils.RandomOneSeed();
            return Assets.Lib.config.PlayerName.RandomOneName();
        }

        public static string RandomName2()
        {
            return Assets.Lib.config.PlayerName.RandomOneName();
        }

        public static void Reset()
        {

            // Each call replaces the list with a fresh instance.
            defaultName3 = new List<string>
            {
                "诸葛孔明",
                "王司徒",

                "狺狺狂吠",
                "何等样人",
                "妄称天数",
                "厚颜无耻之人",
                "皓首匹夫",
                "苍髯老贼",
                "拱手来降",
                "诸葛村夫",
                "必有高论",
                "粗鄙之语",
                "腐草之荧光",
                "天空之皓月",
                "阵前饶舌",
                "吼啊",
                "二臣贼子",
                "生啖汝肉",
                "谗谀之臣",
                "扫清六合",
                "席卷八荒",
                "万姓倾心",
                "四方仰德",
                "神文圣武",
                "住口"
            };
        }

        /// <summary>
        /// Titles with Unity rich-text colour tags; entry i uses the same colour as _titleColor[i].
        /// </summary>
        static List<string> _titleList = new List<string>  {
            "<color=#00ff00>大杀特杀</color>", "<color=#00bfff>疯狂暴走</color>", "<color=#ff0fff>无人能挡</color>", "<color=yellow>主宰比赛</color>", "<color=#ffd700>如同神一般</color>", "<color=red>超越神的存在</color>" };

        static List<string> _titleDescList = new List<string> { "开始 <color=#00ff00>大杀特杀</color>", "进入 <color=#00bfff>疯狂暴走</color>",
        "已经 <color=#ff0fff>无人能挡</color>", "已经 <color=yellow>主宰比赛</color>", "已经 <color=#ffd700>如同神一般</color>", "成为 <color=red>超越神的存在</color>" };

        static List<Color> _titleColor = new List<Color> { new Color(0, 1, 0), new Color(0, 191f/255, 1),
                                                       new Color(1, 15f/255, 1), Color.yellow, new Color(1,215f/255, 0), Color.red };

        /// <summary>
        /// White for level 1, then five of the title colours, ending with red.
        /// </summary>
        static List<Color> _levelColor = new List<Color> { Color.white,  new Color(0, 1, 0),  new Color(0, 191f/255, 1),
                                                       new Color(1, 15f/255, 1),  new Color(1,215f/255, 0),  Color.red };

        public static Color GetLevelColor(int _level)
        {
            // Levels are 1-based and clamped: level 0 or below gives white, level 3 gives index 2,
            // and level 6 or above gives red.
            --_level;
            if (_level < 0)
                _level = 0;
            if (_level >= _levelColor.Count)
                _level = _levelColor.Count - 1;
            return _levelColor[_level];
        }

        public static string GetTitleDesc(int _count)
        {
            // Counts below 3 give no title, 3 maps to the first entry and 8 or more map to the
            // last; GetTitle and GetTitleColor use the same mapping.
            _count -= 3;
            if (_count < 0)
                return "";
            if (_count >= _titleDescList.Count)
                _count = _titleDescList.Count - 1;
            return _titleDescList[_count];
        }

        public static string GetTitle(int _count)
        {
            _count -= 3;
            if (_count < 0)
                return "";
            if (_count >= _titleList.Count)
                _count = _titleList.Count - 1;
            return _titleList[_count];
        }

        public static Color GetTitleColor(int _level)
        {
            _level -= 3;
            // Below the threshold the colour is white rather than an empty value.
            if (_level < 0)
                return Color.white;
            if (_level >= _titleColor.Count)
                _level = _titleColor.Count - 1;
            return _titleColor[_level];
        }

        /// <summary>
        /// 随机出一个tip
        /// </summary>
        public static string RandomOneTip()
        {
            // The cache is built on the first call only. It looks up the defines Hint1 to Hint20
            // and skips names with no positive id or no config entry, so later config changes are
            // not picked up.
            if (mReason == null)
            {
                mReason = new List<string>();
                for (var i = 0; i < 20; ++i)
                {
                    int id = GameText.GetDefineByName("Hint" + (i + 1));
                    if (id > 0)
                    {
                        var data = ConfigManager.instance.GetConfigByKey<GameTextConfig>(ConfigDefines.PAO_ID_GRAPHIC_WORDS, id);

                        if (data != null)
                        {
                            mReason.Add(data.content);
                        }
                    }

                }
            }

            return mReason[RandomUtils.Range(0, mReason.Count)];
        }
    }
}
