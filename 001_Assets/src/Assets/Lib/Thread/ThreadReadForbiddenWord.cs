/*
 * Splits one block of forbidden-word text into the shared ForbiddenWord.mWordList, replacing any
 * earlier list, and sets ForbiddenWord.ReadComplete only after the new list is filled.
 */
using Assets.Lib.config;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace Assets.Lib.Thread
{
    public class ThreadReadForbiddenWord
    {
        private string mWord = null;

        public ThreadReadForbiddenWord(string _word){
            mWord = _word;
        }

        public void Run() {
            UnityEngine.Debug.Log("读取屏蔽词开始");
            // Every line-break form becomes '、', so both separate words: "a b\r\nc、、" gives ["ab",
            // "c"] once spaces are stripped and empty pieces are skipped.
            string word = mWord.Replace("\r\n", "、").Replace("\n", "、").Replace("\r", "、");
            string[] arr = word.Split('、');
            ForbiddenWord.mWordList = new List<string>();
            foreach (string s  in arr){
                string temp = s.Replace(" ", "");
                if (!string.IsNullOrEmpty(temp)) {
                    ForbiddenWord.mWordList.Add(temp);
                }

            }
            ForbiddenWord.ReadComplete = true;
            UnityEngine.Debug.Log("读取屏蔽词结束");
        }
    }
}
