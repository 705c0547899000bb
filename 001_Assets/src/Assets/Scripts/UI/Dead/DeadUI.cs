/*
 * Drives the death screen with two panels, death info and weapon change, each holding a relive
 * item, plus a grid of weapon cells built from GlobalDefine.selectWeaponList. OnCountDown is
 * registered with AddUpdate and is also called on display. It reads DeadUIDataManager to choose
 * the visible panel and set the relive percentage and skill hint. It closes the screen through the
 * manager when the player is alive, logic time has reached the game-time limit, or the game is not
 * started.
 */
using lib.callback;
using lib.exportConfig;
using Lib.Define;
using lib.singleton;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.UI.SelectWeapon;
using lib.utils;
using lib.config;
using lib.sprite;
using WELDAREX.UI.Component;
using WELDAREX.UI.Component.Data;
using WELDAREX.UI.Component.Data.UI;
using Assets.Scripts.Data;

namespace Assets.Scripts.UI.Dead
{
	/// <summary>
	/// 死亡UI界面
	/// </summary>
	public class DeadUI : AbsMainUI
	{
		
		private Text mText;

		GameObject mChangeWeapon;
		GameObject mDieInfo;
		XMUIComponent mWeaponContainer;
		List<WeaponItem> mWeaponItemList;

		ReliveItem mReliveItem1;
		ReliveItem mReliveItem2;
		Text mContent;
		Button mBtnChangeWeapon;
		Text mSkillHint;
		public DeadUI():base(UIDefine.DeadUI)
		{

		}

		protected override void InitGameObject()
		{
			// Both panels get a relive item and both route clicks to OnRelive, so reliving works
			// from whichever panel is showing.
			mReliveItem1 = new ReliveItem(m_obj.transform.FindChild("UIDieInfo/ReliveItem").gameObject);
			mReliveItem2 = new ReliveItem(m_obj.transform.FindChild("UIChangeWeapon/ReliveItem").gameObject);
			mReliveItem1.SetClickCallback(OnRelive);
			mReliveItem2.SetClickCallback(OnRelive);

			mDieInfo = m_obj.transform.FindChild("UIDieInfo").gameObject;
			mText = m_obj.transform.FindChild("UIDieInfo/Text").GetComponent<Text>();
			mContent = m_obj.transform.FindChild("UIDieInfo/KillContent").GetComponent<Text>();
			mBtnChangeWeapon = m_obj.transform.FindChild("UIDieInfo/BtnChangeWeapon").GetComponent<Button>();
	        mSkillHint = m_obj.transform.FindChild("UIDieInfo/SkillHint").GetComponent<Text>();
	        mBtnChangeWeapon.onClick.AddListener(OnChangeWeapon);

	        AddUpdate(OnCountDown);

			mChangeWeapon = m_obj.transform.FindChild("UIChangeWeapon").gameObject;
			mWeaponContainer = new XMUIComponent(m_obj.transform.FindChild("UIChangeWeapon/WeaponContainer/Container").gameObject);
	        mWeaponContainer.SetAlign(new XMAlign() { alignType = XMAlignType.justify, direct = XMAlignDirect.horizon, matchChildWidth = false, matchChildHeight = false, rowCount = 4 });

			// One cell per weapon id, each holding that id for selection.
			mWeaponItemList = new List<WeaponItem>();
			List<int> list = GlobalDefine.selectWeaponList;
	        for (int i = 0; i < list.Count; i++)
	        {
	            mWeaponItemList.Add(new WeaponItem());
				mWeaponItemList[i].SetIndex(list[i]);
	            mWeaponContainer.AddChild(mWeaponItemList[i]);
	        }
		}

	    private void OnCountDown()
	    {
	        // Maps reliveTime onto 0 to 100 with 2000 as full: 1000 gives 50, and 2000 or more
	        // gives 100, where ReliveItem shows the relive button instead of the countdown; with
	        // no main player reliveTime is 2000.
	        float percent = DeadUIDataManager.instance.reliveTime * 100 / 2000f;
	        if (DeadUIDataManager.instance.ShowSelectWeapon)
	        {
	            //选择枪械
	            mChangeWeapon.gameObject.SetActive(true);
	            mDieInfo.gameObject.SetActive(false);
	            mReliveItem2.SetCountDown(percent);
	            
	        }
	        else
	        {
	            //显示死亡信息
	            mChangeWeapon.gameObject.SetActive(false);
	            mReliveItem1.SetCountDown(percent);
	            mDieInfo.gameObject.SetActive(true);

	            ShowWeaponSkill(DeadUIDataManager.instance.selectWeapon,DeadUIDataManager.instance.GetWeaponSkill());
	        }

	        //检测角色是否死亡
	        if (DeadUIDataManager.instance.isDead == false)
	        {
	            //不需要显示了
	            DeadUIDataManager.instance.ClosePanel();
	            return;
	        }

	        //先检测最低复活时间，6分钟
	        if (DateTimeUtils.logicTime >= GlobalDefine.GameTime / GlobalDefine.TIME_SCALE )
	        {
	            DeadUIDataManager.instance.ClosePanel();
	            return;
	        }
			if (lib.singleton.Singleton<GameControl>.instance.isGameStart==false       )
	        {
	            DeadUIDataManager.instance.ClosePanel();
	            return;
	        }

		}

	    private void ShowWeaponSkill( int _weaponId, float _exp)
	    {
	        string content = "";
	        WeaponConfig weapon=  ConfigManager.instance.GetConfigByKey<WeaponConfig>(ConfigIndex.Weapon, _weaponId);
	     // The experience, truncated to int, picks a skill config whose id sets the title colour
	     // of the weapon name; with no weapon config the hint is cleared.
	     WeaponSkillConfig skillConfig=   WeaponSkillItem.GetWeaponSkillConfig((int)_exp);
	     if (weapon != null)
	     {
	         content +="当前武器：" + StringUtils.GetTitleColorText(skillConfig.id, weapon.name);    
	     }

	        mSkillHint.text = content;

	    }

		void OnRelive()
		{
	        // Sends the chosen weapon first, then the relive request.
	        GameLogic.instance.SendAction(ActionType.ActionType_Select_Weapon, DeadUIDataManager.instance.selectWeapon, 0, 0);
	        GameLogic.instance.SendAction(ActionType.ActionType_Relive, 0, 0, 0);
		}

		

		void OnChangeWeapon()
		{
	        // Only flips the flag; calling OnCountDown right away switches to the weapon-change
	        // panel without waiting for the next update.
	        DeadUIDataManager.instance.ShowSelectWeapon = true;
			OnCountDown();
	    }




		protected override void RealDisplay()
		{
			base.RealDisplay();

			mText.text = DeadUIDataManager.instance.killHint;
			mContent.text = DeadUIDataManager.instance.curKillCount + "连杀";

			OnCountDown();

			mWeaponContainer.Display();
		}
	}
}
