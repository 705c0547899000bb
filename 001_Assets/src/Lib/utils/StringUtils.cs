/*
 * Parses config strings into ints, floats, lists, arrays, vectors and colours, and formats colours
 * as Unity rich-text tags. The scalar parsers log bad input and return 0. StringToIntArray builds
 * on StringToInt and StringToArray2D builds on StringToIntArray, so a bad element inside an array
 * becomes 0 instead of ending the parse. StringToVector2 and StringToColor do not catch parse
 * errors.
 */
using UnityEngine;
using System;
using lib.exportConfig;
using System.Collections.Generic;

#pragma warning disable 1591
namespace lib.utils
{
	/// <summary>
	/// 字符转换成数值
	/// </summary>
	public class StringUtils
	{
        public static int StringToInt(string _value)
        {
            // Null or empty input gives 0 without logging; format and overflow errors are logged
            // and also give 0.
            if (string.IsNullOrEmpty(_value))
                return 0;
            try
            {
                return Convert.ToInt32(_value);
            }
            catch (Exception _ex)
            {
                Debug.LogError("StringUtils.StringToInt 出错 " + _ex.ToString());
            }
            return 0;
        }

        public static float StringToNumber(string _value)
        {
            if (string.IsNullOrEmpty(_value))
                return 0;
            try
            {
                // The text is parsed as a double and narrowed to float.
                return (float)Convert.ToDouble(_value);
            }
            catch (Exception _ex)
            {
                Debug.LogError("StringUtils.StringToNumber 出错 " + _ex.ToString());
            }
            return 0;
        }

        public static List<int> StringToIntList(string _value)
        {
            if (string.IsNullOrEmpty(_value))
                return new List<int>();
            string[] values = _value.Split(',');
            List<int> result = new List<int>();
            int temp;
            for (int i = 0; i < values.Length; ++i)
            {
                // Each unparsable piece still adds a 0, so the list length equals the number of
                // comma pieces: 1,x,3 gives [1,0,3].
                if (int.TryParse(values[i], out temp))
                {
                    result.Add(temp);
                }
                else
                {
                    result.Add(0);
                    Debug.LogError("StringUtils.StringToIntList 出错  index: " + i + " value:" + values[i]);
                }
            }
            return result;
        }

        public static Color StringToColor(string _colorStr)
        {
            if (string.IsNullOrEmpty(_colorStr))
                return Color.white;

            Debug.Log("_colorStr:" + _colorStr + "  Length:" + _colorStr.Length);

            // Only the last six characters are read, as RR, GG and BB in hex, so a leading # is
            // skipped and alpha is always 1. For example, #FF8000 gives about (1, 0.5, 0). Fewer
            // than six characters make Substring throw.
            string _bStr = _colorStr.Substring(_colorStr.Length - 2, 2);
            int _b = int.Parse(_bStr, System.Globalization.NumberStyles.HexNumber);
            Debug.Log("_bStr" + _bStr + " _b:" + _b);

            string _gStr = _colorStr.Substring(_colorStr.Length - 4, 2);
            int _g = int.Parse(_gStr, System.Globalization.NumberStyles.HexNumber);
            Debug.Log("_gStr" + _gStr + " _g:" + _g);

            string _rStr = _colorStr.Substring(_colorStr.Length - 6, 2);
            int _r = int.Parse(_rStr, System.Globalization.NumberStyles.HexNumber);
            Debug.Log("_rStr" + _rStr + " _r:" + _r);
            return new Color(_r / 255f, _g / 255f, _b / 255f);
        }

        //解析int数组
        public static int[] StringToIntArray(string _str)
        {
            // Spaces are removed and empty pieces are dropped, unlike in StringToIntList, so 1, ,2
            // gives [1,2].
            _str = _str.Replace(" ", "");
            string[] temps = _str.Split(',');
            List<string> lst = new List<string>();
            for (int i = 0; i < temps.Length; ++i)
            {
                if (string.IsNullOrEmpty(temps[i]))
                    continue;
                lst.Add(temps[i]);
            }
            int[] arr = new int[lst.Count];
            for (int i = 0; i < lst.Count; ++i)
            {
                arr[i] = StringToInt(lst[i]);
            }
            return arr;
        }

        //解析int二维数组
        public static int[][] StringToArray2D(string _str)
        {
            // Expects groups like {1,2}{3,4}; splitting on } leaves pieces such as {1,2 plus a
            // trailing empty one. The first pass counts the non-empty pieces to size the outer
            // array, and the second strips the braces and parses each piece. With {1,2},{3,4} the
            // stray comma becomes an empty piece that StringToIntArray drops.
            string[] arrs = _str.Split(new char[] { '}' });
            int index = 0;
            for (int i = 0; i < arrs.Length; ++i)
            {
                if (string.IsNullOrEmpty(arrs[i]))
                    continue;
                ++index;
            }
            int[][] arr2D = new int[index][];
            index = 0;
            for (int i = 0; i < arrs.Length; ++i)
            {
                if (string.IsNullOrEmpty(arrs[i]))
                    continue;
                string arr = arrs[i].Replace("{", "");
                arr = arr.Replace("}", "");
                arr2D[index] = StringToIntArray(arr);
                ++index;
            }
            return arr2D;
        }

        //解析Vector2
        public static Vector2 StringToVector2(string _str)
        {
            string[] values = _str.Split(',');
            float x = 0;
            float y = 0;
            // Missing or empty pieces leave 0, and pieces beyond the second are ignored; a
            // non-numeric piece throws.
            if (values.Length > 0 && !string.IsNullOrEmpty(values[0]))
                x = (float)Convert.ToDouble(values[0]);
            if (values.Length > 1 && !string.IsNullOrEmpty(values[1]))
                y = (float)Convert.ToDouble(values[1]);
            return new Vector2(x, y);
        }

        public static string GetRichText(Color _color, string _content)
        {
            return "<color=" + GetColorStr(_color) + ">" + _content + "</color>";
        }

        public static string GetTitleColorText(int _colorLevel, string _content)
        {
            // The colour comes from NameUtils.GetLevelColor, so levels are 1-based and clamped.
            return GetRichText(NameUtils.GetLevelColor(_colorLevel), _content);
        }


        public static string GetColorStr(Color _color)
        {
            // Produces #RRGGBB; alpha is not included.
            string result = "#";
            result += GetColorNum(_color.r);
            result += GetColorNum(_color.g);
            result += GetColorNum(_color.b);
            return result;
        }

        public static string GetColorNum(float _color)
        {
            // Truncates instead of rounding: 0.5 gives 127, written as 7F.
            return ((int)(_color * 255)).ToString("X2");
        }

    }
}
