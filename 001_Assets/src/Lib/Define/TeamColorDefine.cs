/*
 * Holds a fixed palette of sixteen team colours and turns a team number into a Color or into a
 * "#RRGGBB" hex string for rich-text colour tags. Team numbers wrap around the palette by modulo.
 * The name helper shows the local player as the text "你" (you) in place of their own name, then
 * wraps it in that team's colour tag.
 */
using Assets.Scripts.Data;
using Assets.Scripts.UI.Login;
using lib.singleton;
using UnityEngine;

namespace Lib.Define
{
	public class TeamColorDefine
	{
		public static Color Team00 = new Color(106 / 255.0f, 150 / 255.0f, 181 / 255.0f);
		public static Color Team01 = new Color(255 / 255.0f, 67 / 255.0f, 67 / 255.0f);
		public static Color Team02 = new Color(253 / 255.0f, 31 / 255.0f, 255 / 255.0f);
		public static Color Team03 = new Color(255 / 255.0f, 244 / 255.0f, 31 / 255.0f);
		public static Color Team04 = new Color(176 / 255.0f, 255 / 255.0f, 31 / 255.0f);
		public static Color Team05 = new Color(31 / 255.0f, 255 / 255.0f, 142 / 255.0f);
		public static Color Team06 = new Color(67 / 255.0f, 82 / 255.0f, 255 / 255.0f);
		public static Color Team07 = new Color(142 / 255.0f, 31 / 255.0f, 255 / 255.0f);
		public static Color Team08 = new Color(205 / 255.0f, 106 / 255.0f, 255 / 255.0f);
		public static Color Team09 = new Color(255 / 255.0f, 115 / 255.0f, 31 / 255.0f);
		public static Color Team10 = new Color(21 / 255.0f, 149 / 255.0f, 227 / 255.0f);
		public static Color Team11 = new Color(31 / 255.0f, 200 / 255.0f, 255 / 255.0f);
		public static Color Team12 = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f);
		public static Color Team13 = new Color(148 / 255.0f, 0 / 255.0f, 53 / 255.0f);
		public static Color Team14 = new Color(255 / 255.0f, 125 / 255.0f, 106 / 255.0f); //粉红色
		public static Color Team15 = new Color(66 / 255.0f, 255 / 255.0f, 31 / 255.0f); //浅绿色

		/// <summary>
		/// The position in this array is the team index, so index i holds TeamNN with NN equal to
		/// i.
		/// </summary>
		public static Color[] TeamColors = new Color[16]
        {
            Team00,Team01,Team02,Team03,
            Team04,Team05,Team06,Team07,
            Team08,Team09,Team10,Team11,
            Team12,Team13,Team14,Team15,
        };
        
        public static Color GetColor(int _team)
        {
            // Modulo wraps team numbers past the palette: team 17 gives 17 % 16 = 1, which is
            // Team01's colour.
            return TeamColors[_team % TeamColors.Length];
        }

        public static string GetColorStr(int _team)
        {
            Color col = TeamColors[_team%TeamColors.Length];
            string outStr = "#";
            outStr += GetColorNum(col.r);
            outStr += GetColorNum(col.g);
            outStr += GetColorNum(col.b);
            return outStr;
        }

        public static string GetColorNum(float _color)
        {
            // Channels are floats from 0 to 1. Each is scaled to 0..255, truncated and printed as
            // two uppercase hex digits: 1.0 gives "FF" and 0 gives "00".
            int color = (int)(_color * 255);
            return color.ToString("X2");
        }

        public static string GetNameRichText(PlayerData _data)
        {
            string playerName = _data.name;
            // The local player is matched by id against the login data.
            if (_data.id == Singleton<LoginDataManager>.instance.playerId)
                playerName = "你";
            return "<color=" + GetColorStr(_data.team) + ">" + playerName + "</color>";
        }

        public static string GetRichText(string _content, int _team)
        {
            return "<color=" + GetColorStr(_team) + ">" + _content + "</color>";
        }
    }
}
