namespace Assets.Scripts.UI.Game
{
    using lib.singleton;

    /// <summary>
    /// HUD state of the match that GameUI reads each frame: the hint queues, the upgrade hint and
    /// the special event picture.
    /// </summary>
    public class GameDataManager : Singleton<GameDataManager>
    {
        /// <summary>
        /// Seconds the upgrade hint stays on screen; GameUI counts HintTime down from here.
        /// </summary>
        private const float UpgradeHintTime = 1.5f;

        //击杀、连杀提示
        public HintTextSequence sequenceKill = new HintTextSequence();
        //警告提示
        public HintTextSequence sequenceWarning = new HintTextSequence();

        public float HintTime { get; set; }

        public string UpgradeHint { get; set; }

        public float specialEventTime;
        public string specialEventImg;
        public float imgScale = 1f;

        /// <summary>
        /// Whether the rank list on the HUD is open; RankBar toggles it.
        /// </summary>
        public bool showRank;

        /// <summary>
        /// 升级提示
        /// </summary>
        public void SetHintText(string _text)
        {
            this.UpgradeHint = _text;
            this.HintTime = UpgradeHintTime;
        }

        /// <summary>
        /// 特殊事件：显示_time秒
        /// </summary>
        public void ShowSpecialEvent(SpecialEventType _type, float _time)
        {
            this.specialEventImg = "SpecialEvent/" + _type + ".png";
            this.specialEventTime = _time;
        }

        public void Clear()
        {
            this.sequenceKill.Clear();
            this.sequenceWarning.Clear();
            this.HintTime = 0f;
            this.specialEventTime = 0f;
        }
    }
}
