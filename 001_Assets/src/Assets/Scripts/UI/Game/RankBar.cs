/*
 * Rank panel that lists players vertically; a click on the panel toggles between the full ranking
 * and the local player alone. The toggle is stored in GameDataManager.showRank. RealDisplay
 * rebuilds the list from PlayerDataManager each time, reusing RankItem objects by position and
 * resizing the panel to fit the list. PlayerLevelItem is a separate helper that shows a level
 * number and, when its prefab has a progress child, the progress within that level.
 */
using Assets.Lib.Fight.Effect;
using Assets.Scripts.Data;
using Assets.Scripts.Scene;
using Assets.Scripts.UI.Game;
using Assets.Scripts.UI.RoleData;
using global::Lib.Role;
using lib.callback;
using lib.exportConfig;
using lib.resource;
using lib.singleton;
using lib.utils;
using lib.view;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component.Data;
using WELDAREX.UI.Component.Data.UI;

namespace Assets.Scripts.UI.Game
{

    public class RankBar : WELDAREX.UI.Component.Data.AbsXMPrefab
    {
        private XMUIComponent mRankBar;
        private Button mBtn;

        private GameObject mShowObj;
        private GameObject mHideObj;

        public RankBar(string _name) : base(_name)
        {

        }

        public RankBar(GameObject _obj) : base(_obj)
        {

        }

        protected override void InitGameObject()
        {
            // Children stack vertically and left-aligned, and the container's height follows its
            // children, which RealDisplay uses to size the panel.
            mRankBar = new XMUIComponent(m_obj.transform.FindChild("AllRankContainer").gameObject);
            mRankBar.SetAlign(new WELDAREX.UI.Component.XMAlign()
            {
                alignType = WELDAREX.UI.Component.XMAlignType.left,
                direct = WELDAREX.UI.Component.XMAlignDirect.verticle,
                matchChildWidth = false,
                matchChildHeight=true,
            });

            mBtn = m_obj.transform.GetComponent<Button>();
            mBtn.onClick.AddListener(OnClick);
            
            mShowObj = m_obj.transform.FindChild("BtnShow").gameObject;
            mHideObj = m_obj.transform.FindChild("BtnHide").gameObject;
        }

        private List<RankItem> mRankItems = new List<RankItem>();
        private void OnClick()
        {
            // RealDisplay reads this flag back, so flipping it and redisplaying swaps the view.
            Singleton<GameDataManager>.instance.showRank = !Singleton<GameDataManager>.instance.showRank;
            Display();
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();
            // The container is emptied first so each display rebuilds the list from scratch.
            mRankBar.ClearChild();
            if (Singleton<GameDataManager>.instance.showRank)
            {
                List<Assets.Scripts.Data.PlayerData> _rankList = Singleton<PlayerDataManager>.instance.GetPlayerList();
                int j = 0;
                for (int i = 0; i < _rankList.Count; i++)
                {
                    // Shows the first ten entries plus the local player's entry if it falls
                    // outside them. j counts only the rows shown, so RankItem objects are reused
                    // by row. Example: a local player in 15th place gives 11 rows.
                    if (i < 10 || _rankList[i].id == Singleton<Assets.Scripts.UI.Login.LoginDataManager>.instance.playerId)
                    {
                        if (mRankItems.Count <= j)
                        {
                            mRankItems.Add(new RankItem());
                        }
                        mRankItems[j].SetData(_rankList[i]);
                        mRankBar.AddChild(mRankItems[j]);
                        j++;
                    }
                }
                mShowObj.SetActive(false);
                mHideObj.SetActive(true);
            }
            else
            {
                //只显示自己
                Assets.Scripts.Data.PlayerData _rankData = Singleton<PlayerDataManager>.instance.GetOrAddPlayer(Singleton<Assets.Scripts.UI.Login.LoginDataManager>.instance.playerId);
                // Only the local player is shown: GetOrAddPlayer makes sure an entry exists, and
                // row 0's RankItem is reused.
                if (mRankItems.Count <= 0)
                {
                    mRankItems.Add(new RankItem());
                }
                mRankItems[0].SetData(_rankData);
                mRankBar.AddChild(mRankItems[0]);

                mShowObj.SetActive(true);
                mHideObj.SetActive(false);
            }

            mRankBar.Display();
            RectTransform _rectTransform = m_obj.GetComponent<RectTransform>();
            // The panel size follows the laid-out container, with 40 extra height.
            _rectTransform.sizeDelta = new Vector2(mRankBar.size.width, mRankBar.size.height + 40);
        }

    }

    public class PlayerLevelItem
    {
        private GameObject mObj;
        private Text mText;
        private Image mProgress;
        private Text mProgressText;

        private int mStartExp;
        private int mStartLevel;

        public PlayerLevelItem(GameObject _obj)
        {
            mObj = _obj;

            mText = mObj.transform.FindChild("Image/Level").GetComponent<Text>();
            // The progress bar is optional; without a ProgressItem child only the level text is
            // updated.
            if (mObj.transform.FindChild("ProgressItem") != null)
            {
                mProgress = mObj.transform.FindChild("ProgressItem/Image").GetComponent<Image>();
                mProgressText = mObj.transform.FindChild("ProgressItem/Text").GetComponent<Text>();
            }
        }

        public void SetExp(int _exp)
        {
            LevelConfig _config =  LevelItem.GetLevelConfigByExp(_exp);

            mText.text = _config.id.ToString();

            if (mProgress != null)
            {
                // Progress is the experience beyond the level's TotalExp divided by its AddedExp.
                // Example: exp 150, TotalExp 100 and AddedExp 200 give 0.25, shown as 25%. The
                // text value is capped at 1, while the fill uses the uncapped ratio.
                float _progress = (_exp - _config.TotalExp) * 1f / _config.AddedExp;
                if (_progress > 1f)
                {
                    _progress = 1f;
                }
                mProgress.fillAmount = (_exp - _config.TotalExp) * 1f / _config.AddedExp;
                mProgressText.text = _progress.ToString("P0");

            }
        }
        public Transform transform
        {
            get
            {
                return mObj.transform;
            }
        }

        public void Show()
        {
            mObj.SetActive(true);
        }

        public void Hide()
        {
            mObj.SetActive(false);
        }
    }
}
