/*
 * Builds random display names from word pools in the cfg/Name config text. ReadConfig sorts the
 * text into pools by section header. RandomOneName loads the pools on first use, picks one of
 * eight word patterns by a roll, joins one random word from each pool in the pattern and keeps at
 * most six characters. The given-name pool alternates between girl and boy on each call.
 */
namespace Assets.Lib.config
{
    using lib.resource;
    using lib.singleton;
    using lib.utils;
    using System;
    using System.Collections.Generic;

    public class PlayerName
    {
        /// <summary>
        /// Pool type keys for mNameDic; ReadConfig maps each section header to one of these values.
        /// </summary>
        public const int LAST_NAME = 0;
        public const int GIRL_NAME = 1;
        public const int BOY_NAME = 2;
        public const int PRE_NAME = 3;
        public const int END_NAME = 4;
        public const int NAME = 5;
        public const int NOUN = 6;
        public const int ADJECTIVE = 7;
        public const int VERB = 8;
        public const int TITLE = 9;
        public const int MID = 10;
        public const int GOOD_NAME = 11;
        /// <summary>
        /// Flipped on every RandomOneName call, so the first call uses GIRL_NAME, the next
        /// BOY_NAME, and so on.
        /// </summary>
        public static bool mBoyName = false;
        /// <summary>
        /// Maps a pool type to its words in file order; it is null until ReadConfig runs.
        /// </summary>
        private static Dictionary<int, List<string>> mNameDic;

        /// <summary>
        /// Joins one random word per type in list order with no separator, so {LAST_NAME,
        /// GIRL_NAME} gives a surname word directly followed by a given-name word.
        /// </summary>
        private static string RandomNameByType(List<int> _list)
        {
            string str = "";
            foreach (int num in _list)
            {
                str = str + RandomOneItem(num);
            }
            return str;
        }

        /// <summary>
        /// Picks an index with RandomUtils.Range(0, Count); a type that never got a content line
        /// throws KeyNotFoundException from the dictionary lookup.
        /// </summary>
        private static string RandomOneItem(int _type)
        {
            return mNameDic[_type][RandomUtils.Range(0, mNameDic[_type].Count)];
        }

        public static void ReadConfig()
        {
            mNameDic = new Dictionary<int, List<string>>();
            string resForConfig = Singleton<ResourceManager>.instance.GetResForConfig("cfg/Name");
            // Normalizes Windows line ends and removes tabs before splitting, so neither stays
            // attached to a word.
            resForConfig = resForConfig.Replace("\r\n", "\n");
            resForConfig = resForConfig.Replace("\t", "");
            string[] strArray = resForConfig.Split(new char[] { '\n' });
            // Current pool; lines before the first header go to LAST_NAME (0), and a header that
            // matches no keyword keeps the previous pool.
            int key = 0;
            for (int i = 0; i < strArray.Length; i++)
            {
                string text = strArray[i];
                if (!string.IsNullOrEmpty(text))
                {
                    // A line containing the full-width colon is a header. Its keywords are tested
                    // in this order, the first match wins, and the header itself is never stored
                    // as a word.
                    if (text.Contains("："))
                    {
                        string str2 = text.Replace("：", "");
                        if (str2.Contains("姓"))
                        {
                            key = 0;
                        }
                        else if (str2.Contains("女名"))
                        {
                            key = 1;
                        }
                        else if (str2.Contains("男名"))
                        {
                            key = 2;
                        }
                        else if (str2.Contains("前缀"))
                        {
                            key = 3;
                        }
                        else if (str2.Contains("后缀"))
                        {
                            key = 4;
                        }
                        else if (str2.Contains("名字"))
                        {
                            key = 5;
                        }
                        else if (str2.Contains("名词"))
                        {
                            key = 6;
                        }
                        else if (str2.Contains("形容词"))
                        {
                            key = 7;
                        }
                        else if (str2.Contains("动词"))
                        {
                            key = 8;
                        }
                        else if (str2.Contains("称号"))
                        {
                            key = 9;
                        }
                        else if (str2.Contains("中间字"))
                        {
                            key = 10;
                        }
                        else if (str2.Contains("完整"))
                        {
                            key = 11;
                        }
                    }
                    else
                    {
                        if (!mNameDic.ContainsKey(key))
                        {
                            mNameDic.Add(key, new List<string>());
                        }
                        // Words are split on single spaces; empty pieces from repeated spaces are
                        // skipped.
                        string[] collection = text.Split(new char[] { ' ' });
                        foreach (string str3 in collection)
                        {
                            if (!string.IsNullOrEmpty(str3))
                            {
                                mNameDic[key].Add(str3);
                            }
                        }
                    }
                }
            }
        }

        public static string RandomOneName()
        {
            if (mNameDic == null)
            {
                ReadConfig();
            }
            // Buckets of num, where given means GIRL_NAME or BOY_NAME: 0-19
            // PRE_NAME+LAST_NAME+given, 20-39 LAST_NAME+given+END_NAME, 40-69 LAST_NAME+given,
            // 70-74 (0x4b is 75) ADJECTIVE+MID+LAST_NAME+given, 75-79 LAST_NAME+given+MID+VERB,
            // 80-84 (0x55 is 85) LAST_NAME+given+MID+ADJECTIVE, 85-89 given+TITLE, 90-99
            // LAST_NAME+MID+given.
            int num = RandomUtils.Range(0, 100);
            string str = "";
            int item = mBoyName ? 2 : 1;
            mBoyName = !mBoyName;
            if (num < 20)
            {
                str = RandomNameByType(new List<int> { 3, 0, item });
            }
            else if (num < 40)
            {
                str = RandomNameByType(new List<int> { 0, item, 4 });
            }
            else if (num < 70)
            {
                str = RandomNameByType(new List<int> { 0, item });
            }
            else if (num < 0x4b)
            {
                str = RandomNameByType(new List<int> { 7, 10, 0, item });
            }
            else if (num < 80)
            {
                str = RandomNameByType(new List<int> { 0, item, 10, 8 });
            }
            else if (num < 0x55)
            {
                str = RandomNameByType(new List<int> { 0, item, 10, 7 });
            }
            else if (num < 90)
            {
                str = RandomNameByType(new List<int> { item, 9 });
            }
            else if (num < 100)
            {
                str = RandomNameByType(new List<int> { 0, 10, item });
            }
            // Keeps at most six characters: an eight-character result loses its last two, and a
            // four-character one is returned whole.
            return str.Substring(0, (str.Length > 6) ? 6 : str.Length);
        }
    }
}
