/*
 * Horizontal carousel of four weapon cards shown while the player is dead. The arrow buttons move
 * a target index within 0 to 3, the scroll component's arrival callback syncs that index, and
 * Confirm sends a weapon-select action followed by a relive action. A per-frame update closes the
 * panel when the player is alive again, match time has run out, or the game has not started. The
 * cards are built on the first display only; every display scrolls to the card for the current
 * weapon.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using lib;
using lib.singleton;
using lib.config;
using lib.exportConfig;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component;
using WELDAREX.UI.Component.Data;
using WELDAREX.UI.Component.Data.UI;
using lib.callback;
using lib.utils;
using Lib.Define;
using lib.Manager;

namespace Assets.Scripts.UI.SelectWeapon
{
    public class SelectWeaponPanel : AbsMainUI
    {
        const int ItemCount = 4;
        private Button mGoLeft;
        private Button mGoRight;
        private XMScrollComponent mScrollComponent;
        private List<SelectWeaponItem> mList;
        /// <summary>
        /// Scroll destination index, kept between 0 and ItemCount - 1.
        /// </summary>
        private int mCurTarget;
        private Button mSelectBtn;

        #region 构造函数
        public SelectWeaponPanel()
            : base(UIID.UI_SelectWeapon)
        {

        }
        #endregion

        protected override void InitGameObject()
        {
            mGoLeft = m_obj.transform.FindChild("GoLeft").GetComponent<Button>();
            mGoRight = m_obj.transform.FindChild("GoRight").GetComponent<Button>();
            mScrollComponent = new XMScrollComponent(m_obj.transform.FindChild("ScrollComponent/Component").gameObject);
            mScrollComponent.isScrollVerticle = false;
            mScrollComponent.SetAlign(new XMAlign
            {
                alignType = XMAlignType.left,
                direct = XMAlignDirect.horizon,
                matchChildWidth = true,
                matchChildHeight = false
            });
            mScrollComponent.SetToDestCallback(new Callback(OnToDest));
            mGoLeft.onClick.AddListener(OnClickLeft);
            mGoRight.onClick.AddListener(OnClickRight);
            mSelectBtn = m_obj.transform.FindChild("Confirm").GetComponent<Button>();
            mSelectBtn.onClick.AddListener(OnSelectWeapon);
			// Registers OnUpdate to run every frame while the panel exists.
			AddUpdate (new Callback (OnUpdate));
        }

		void OnUpdate()
		{
			if(!Singleton<Dead.DeadUIDataManager>.instance.isDead)
			{
				Singleton<UIManager>.instance.RemoveNormalUI(UIID.UI_SelectWeapon);
				return;
			}
			// Closes once logic time reaches the game length divided by the time scale.
			if(DateTimeUtils.logicTime >= GlobalDefine.GameTime / GlobalDefine.TIME_SCALE)
			{
				Singleton<UIManager>.instance.RemoveNormalUI(UIID.UI_SelectWeapon);
				return;
			}
			if(!Singleton<GameControl>.instance.isGameStart)
			{
				Singleton<UIManager>.instance.RemoveNormalUI(UIID.UI_SelectWeapon);
			}
		}

        private void OnSelectWeapon()
        {
            // Re-reads the index from the scroll component so a drag that moved the cards without
            // the arrow buttons still picks the card on screen.
            OnToDest();
            // Cards run in reverse order, so slot index t maps to weapon 4 - t, e.g. slot 0 sends
            // weapon 4; the relive action follows the choice.
            Singleton<GameLogic>.instance.SendAction(ActionType.ActionType_Select_Weapon, 4 - mCurTarget, 0, 0);
            Singleton<GameLogic>.instance.SendAction(ActionType.ActionType_Relive, 0, 0, 0);
        }
       

        private void OnClickLeft()
        {
            // Left raises the index and Right lowers it; presses at either end are ignored.
            if (mCurTarget >= ItemCount - 1)
            {
                return;
            }
            mCurTarget++;
            mScrollComponent.SetToDest(mCurTarget);
        }

        private void OnClickRight()
        {
            if (mCurTarget <= 0)
            {
                return;
            }
            mCurTarget--;
            mScrollComponent.SetToDest(mCurTarget);
        }

        /// <summary>
        /// Passed to the scroll component as its arrival callback, so the index follows where
        /// scrolling ends.
        /// </summary>
        private void OnToDest()
        {
            mCurTarget = (int)mScrollComponent.GetCurDest();
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();
            // Cards are created and added only once; each card i gets weapon id i + 1.
            if (mList == null)
            {
                mList = new List<SelectWeaponItem>();
                for (int i = 0; i < ItemCount; i++)
                {
                    if (mList.Count <= i)
                    {
                        mList.Add(new SelectWeaponItem());
                    }
                    mScrollComponent.AddChild(mList[i]);
                    mList[i].SetWeapon(i + 1);
                }
                mScrollComponent.SetTargetPoint(ItemCount, true);
                mScrollComponent.Display();
                OnToDest();
            }
            // Inverse of the value sent in OnSelectWeapon: current weapon 1 gives target 3, and
            // confirming at once sends 4 - 3 = 1 back.
            mCurTarget = ItemCount - Singleton<PlayerManager>.instance.m_mainPlayer.GetData().curWeapon;
            mScrollComponent.SetToDest(mCurTarget);
        }
    }
}
