/*
 * Declares the string keys for game events: server connections, login and entering a game, combat,
 * experience and rank results, the emotion UI, recorded match milestones, and coin and shop
 * updates. Each value is "GameEvent." followed by the constant's own name, so every key in the
 * table is distinct and easy to read in logs.
 */
using UnityEngine;
using lib.callback;
using lib;

namespace Assets.Scripts.Event
{
    /// <summary>
    /// Holds only const strings. C# copies const values into each caller when it compiles, so
    /// changing a value means rebuilding every caller that uses it.
    /// </summary>
    public class GameEvent
    {
        /// <summary>
        /// Connect and disconnect keys come in pairs, one pair per server: login, game and match.
        /// </summary>
        public const string ConnectLoginServer = "GameEvent.ConnectLoginServer";
        public const string ConnectGameServer = "GameEvent.ConnectGameServer";
        public const string ConnectMatchServer = "GameEvent.ConnectMatchServer";
        public const string DisconnectLoginServer = "GameEvent.DisconnectLoginServer";
        public const string DisconnectGameServer = "GameEvent.DisconnectGameServer";
        public const string DisconnectMatchServer = "GameEvent.DisconnectMatchServer";
        /// <summary>
        /// Login ends in exactly one of two keys, success or fail; entering and re-entering a game
        /// each have a success key only.
        /// </summary>
        public const string LoginSuccess = "GameEvent.LoginSuccess";
        public const string LoginFail = "GameEvent.LoginFail";
        public const string EnterGameSuccess = "GameEvent.EnterGameSuccess";
        public const string MatchSuccess = "GameEvent.MatchSuccess";
        public const string ReEnterGameSuccess = "GameEvent.ReEnterGameSuccess";
        public const string CombatOnLine = "GameEvent.CombatOnLine";
        public const string CombatInit = "GameEvent.CombatInit";
        public const string ReceiveActionInfo = "GameEvent.ReceiveActionInfo";
        public const string CombatReOnline = "GameEvent.CombatReOnline";
        public const string ReceiveExpInfo = "GameEvent.ReceiveExpInfo";
        public const string ChangeRankAnimationEnd = "GameEvent.ChangeRankAnimationEnd";
        public const string SendRankSuccess = "GameEvent.SendRankSuccess";
        public const string ReceiveRankInfo = "GameEvent.ReceiveRankInfo";
        public const string ReceiveGameCount = "GameEvent.ReceiveGameCount";
        public const string ShowEmotionUI = "GameEvent.ShowEmotionUI";
        public const string HideEmotionUI = "GameEvent.HideEmotionUI";
        public const string ReceiveEnterExpInfo = "GameEvent.ReceiveEnterExpInfo";
        /// <summary>
        /// The Record keys name successive points of a match, from starting the match search to
        /// going back to login.
        /// </summary>
        public const string RecordStartMatch = "GameEvent.RecordStartMatch";
        public const string RecordMatchSuccess = "GameEvent.RecordMatchSuccess";
        public const string RecordRevengeTime = "GameEvent.RecordRevengeTime";
        public const string RecordGameEnd = "GameEvent.RecordGameEnd";
        public const string RecordBackToLogin = "GameEvent.RecordBackToLogin";
        /// <summary>
        /// Coin and shop updates each have their own key, so a listener can follow one without the
        /// other.
        /// </summary>
        public const string UpdateCoin = "GameEvent.UpdateCoin";
        public const string UpdateShop = "GameEvent.UpdateShop";
    }
}
