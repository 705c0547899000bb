/*
 * Singleton that opens the game-end UI on its rank tab by resetting TabIndex to 0, or clears the
 * main UI and starts the add-star animation.
 */
namespace Assets.Scripts.UI.Game
{
    using Assets.Scripts.UI.AddStar;
    using lib.singleton;

    public class GameEndDataManager : Singleton<GameEndDataManager>
    {
        public void ShowGameEndUI()
        {
            this.TabIndex = 0;
            Singleton<UIManager>.instance.ShowMainUI(UIDefine.GameEndUI);
        }

        public void ShowStarAnimation()
        {
            UIManager.instance.ClearMainUI();
            AddStarDataManager.instance.ShowAddStarAnimation();
        }

        public int TabIndex { get; set; }
    }
}
