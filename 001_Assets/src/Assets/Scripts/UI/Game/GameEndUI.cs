/*
 * Shows the end-of-match screen with two tabs, a ranking list and the local player's statistics,
 * switched by the TabIndex kept on GameEndDataManager. InitGameObject looks up the buttons and
 * panels once and wires the clicks. Each tab click stores a new index and redisplays. RealDisplay
 * then calls ShowRank for index 0 or ShowStatistic for index 1. Because the index lives on the
 * singleton and not in this object, GameEndDataManager.ShowGameEndUI can reset it to the rank tab
 * before the UI opens. Confirm tears down the game and returns to the login UI.
 */
using Assets.Lib.Event;
using Assets.Scripts.Data;
using Assets.Scripts.UI.AddStar;
using Assets.Scripts.UI.Login;
using Assets.Scripts.UI.RoleData;
using lib.singleton;
using lib.sprite;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using WELDAREX.UI.Component.Data.UI;

namespace Assets.Scripts.UI.Game
{
    public class GameEndUI : AbsMainUI
    {
        private UnityEngine.UI.Button mBtnRank;
        private UnityEngine.UI.Button mBtnStatistic;
        private UnityEngine.UI.Button mConfirmBtn;
        private XMUIComponent mRankComponent;
        private GameObject mRank;
        /// <summary>
        /// Row widgets are kept across displays and reused by position; the list only grows, up to
        /// the largest row count ever shown.
        /// </summary>
        private List<RankItemBig> mRankItems = new List<RankItemBig>();
        private List<StatisticItem> mItemList;
        private Image mImgRankOn;
        private Image mImgStatisticOn;
        private GameObject mStatistic;
        private XMUIComponent mWeaponScoreComponent;
        private List<WeaponScoreItem> mScoreItems = new List<WeaponScoreItem>();

        public GameEndUI() : base(UIDefine.GameEndUI)
        {
        }

        public GameEndUI(GameObject _obj) : base(_obj)
        {
        }

        protected override void InitGameObject()
        {
            this.mConfirmBtn = this.m_obj.transform.FindChild("ConfirmBtn").GetComponent<UnityEngine.UI.Button>();
            this.mBtnRank = this.m_obj.transform.FindChild("Frame/BtnRank").GetComponent<UnityEngine.UI.Button>();
            this.mBtnStatistic = this.m_obj.transform.FindChild("Frame/BtnStatistic").GetComponent<UnityEngine.UI.Button>();
            this.mBtnRank.onClick.AddListener(new UnityAction(this.OnClickRank));
            this.mBtnStatistic.onClick.AddListener(new UnityAction(this.OnClickStatistic));
            this.mImgRankOn = this.mBtnRank.transform.FindChild("OnImg").GetComponent<UnityEngine.UI.Image>();
            this.mImgStatisticOn = this.mBtnStatistic.transform.FindChild("OnImg").GetComponent<UnityEngine.UI.Image>();
            this.mRank = this.m_obj.transform.FindChild("Frame/Rank").gameObject;
            this.mRankComponent = new XMUIComponent(this.mRank.transform.FindChild("RankContainer/Container").gameObject);
            this.mStatistic = this.m_obj.transform.FindChild("Frame/Statistic").gameObject;
            this.mItemList = new List<StatisticItem>();
            // Exactly four statistic slots, found as children InfoItem1 to InfoItem4;
            // ShowStatistic fills at most this many.
            for (int i = 0; i < 4; i++)
            {
                this.mItemList.Add(new StatisticItem(this.mStatistic.transform.FindChild("InfoItem" + (i + 1)).gameObject));
            }
            this.mConfirmBtn.onClick.AddListener(new UnityAction(this.OnClickConfirm));
        }

        private void OnClickRank()
        {
            GameEndDataManager.instance.TabIndex = 0;
            this.Display();
        }

        private void OnClickStatistic()
        {
            GameEndDataManager.instance.TabIndex = 1;
            this.Display();
        }

        private void ShowRank()
        {
            this.mStatistic.gameObject.SetActive(false);
            this.mRank.gameObject.SetActive(true);
            this.mImgStatisticOn.gameObject.SetActive(false);
            this.mImgRankOn.gameObject.SetActive(true);

            // Empties the container before this pass adds the chosen rows back, so repeated tab
            // clicks start from nothing.
            this.mRankComponent.ClearChild();
            List<PlayerData> playerList = PlayerDataManager.instance.GetPlayerList();
            int index = 0;
            bool flag = false;
            for (int i = 0; i < playerList.Count; i++)
            {
                // Takes the first nine players, plus the local player's row wherever it falls;
                // once the local player has been seen, a tenth row at index 9 is also allowed.
                // Examples: local player at index 3 gives rows 0 to 9; at index 15 gives rows 0 to
                // 8 and 15; not in the list gives rows 0 to 8.
                if (((i < 10) && flag) || (i < 9) || (playerList[i].id == LoginDataManager.instance.playerId))
                {
                    if (playerList[i].id == LoginDataManager.instance.playerId)
                    {
                        flag = true;
                    }

                    // A new row widget is created only when this display needs more rows than any
                    // earlier one.
                    if (this.mRankItems.Count <= index)
                    {
                        this.mRankItems.Add(new RankItemBig());
                    }
                    // index counts rows actually shown, so widgets stay packed even when player
                    // rows are skipped.
                    this.mRankItems[index].SetData(playerList[i]);
                    this.mRankComponent.AddChild(this.mRankItems[index]);
                    index++;
                }
            }
            this.mRankComponent.Display();
        }

        private void ShowStatistic()
        {
            this.mStatistic.gameObject.SetActive(true);
            this.mRank.gameObject.SetActive(false);
            this.mImgStatisticOn.gameObject.SetActive(true);
            this.mImgRankOn.gameObject.SetActive(false);

            StatisticManager.instance.ShowAllStatisticData();
            List<StatisticData> _dataList = StatisticManager.instance.ShowAllStatisticData1(LoginDataManager.instance.playerId);
            // Slot i shows data entry i; slots past the data count are hidden, and data entries
            // past the fourth are not shown.
            for (int i = 0; i < this.mItemList.Count; i++)
            {
                if (_dataList.Count > i)
                {
                    this.mItemList[i].Show();
                    this.mItemList[i].SetData(_dataList[i]);
                }
                else
                {
                    this.mItemList[i].Hide();
                }
            }
            this.mStatistic.gameObject.SetActive(true);
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();
            // A TabIndex other than 0 or 1 switches neither panel, so both keep whatever state
            // they had.
            switch (GameEndDataManager.instance.TabIndex)
            {
                case 0:
                    this.ShowRank();
                    break;

                case 1:
                    this.ShowStatistic();
                    break;
            }
        }

        /// <summary>
        /// Clears the game state first, then switches the main UI to login and announces the return
        /// through the global dispatcher.
        /// </summary>
        private void OnClickConfirm()
        {
            GameControl.instance.ClearAll();
            UIManager.instance.ShowMainUI(UIDefine.Login);
            GlobalDispatcher.instance.Dispatch("GameEvent.RecordBackToLogin");
        }

    }
}
