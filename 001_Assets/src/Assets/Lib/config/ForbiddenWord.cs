/*
 * Holds a static list of blocked words and reports whether a text contains one as an ordinal,
 * case-sensitive substring. The config text is handed to a worker thread, and checks answer false
 * until ReadComplete is true.
 */
namespace Assets.Lib.config
{
    using Assets.Lib.Thread;
    using lib.resource;
    using lib.singleton;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using UnityEngine;

    public class ForbiddenWord
    {
        public static bool ReadComplete = false;
        public static List<string> mWordList;

        /// <summary>
        /// Fetches the text on the calling thread, then runs ThreadReadForbiddenWord.Run on a new
        /// thread, so this returns before that work ends.
        /// </summary>
        public static void ReadConfig()
        {
            string resForConfig = Singleton<ResourceManager>.instance.GetResForConfig("cfg/Forbidden");
            ThreadReadForbiddenWord target = new ThreadReadForbiddenWord(resForConfig);
            System.Threading.Thread thread = new System.Threading.Thread(new ThreadStart(target.Run));
            thread.Start();
        }

        public static bool CheckHasForbiddenWord(string _word)
        {
            if (!ReadComplete)
            {
                return false;
            }
            foreach (string str in mWordList)
            {
                if (_word.Contains(str))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
