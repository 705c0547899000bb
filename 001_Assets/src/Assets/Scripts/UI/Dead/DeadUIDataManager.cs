/*
 * Holds the state behind the death screen as a singleton: kill info, the chosen weapon and the
 * select-weapon flag, plus the relive countdown and death flag read live from the main player.
 * OpenDeadUI and OpenSelectUI open the same DeadUI in its two modes and compute the weapon's
 * experience range. ClosePanel copies the added weapon experience into preWeaponAddExp before
 * removing the UI, so the next open starts from that snapshot.
 */
using lib.exportConfig;
using lib.Manager;
using lib.singleton;
using Assets.Scripts.UI.SelectWeapon;
using Assets.Scripts.UI.RoleData;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.UI.Dead
{
	/// <summary>
	/// 死亡UIDate
	/// </summary>
	public class DeadUIDataManager : Singleton<DeadUIDataManager>
	{
	    private const float StopTime = 0.5f;
	    private const float ChangeTime = 0.8f;
	    //for death info
	    public int totalKillCount;
	    public int curKillCount;
	    public string killHint;
		/// <summary>
		/// Falls back to 2000 with no main player, which DeadUI treats as a full countdown.
		/// </summary>
		public int reliveTime
		{
			get
			{
				if (PlayerManager.instance.m_mainPlayer != null)
				{
					return PlayerManager.instance.m_mainPlayer.GetData().deadCountDown;
				}
				return 2000;
			}
		}

		/// <summary>
		/// Reports false with no main player, which makes DeadUI close itself.
		/// </summary>
		public bool isDead
		{
			get
			{
				if (PlayerManager.instance.m_mainPlayer != null)
				{
					return PlayerManager.instance.m_mainPlayer.GetData().isDead;
				}
				return false;
			}
		}

		public int selectWeapon
		{
			get;
			set;
		}
	    int mPreExp;
	    int mEndExp;

		public void ChangeWeapon(int _weapon)
		{
			selectWeapon = _weapon;
	        UIManager.instance.UpdateUI(UIDefine.DeadUI);
		}

	    /// <summary>
	    /// 是否显示选择枪械
	    /// </summary>
	    public bool ShowSelectWeapon
		{
			get;
			set;
		}

	  

		/// <summary>
		/// 打开玩家死亡的界面
		/// </summary>
		public void OpenDeadUI()
	    {
			//得到原来的枪械
			selectWeapon = PlayerManager.instance.m_mainPlayer.GetData().curWeapon;
			UIManager.instance.AddNormalUI(UIDefine.DeadUI);
	        ShowSelectWeapon = false;
	        addTime = 0;
	        CheckWeaponSkill();
	       
	    }
	    /// <summary>
	    /// 打开选择枪械的界面
	    /// </summary>
	    public void OpenSelectUI()
	    {
	        // Defaults to weapon 1 when there is no main player.
	        if(PlayerManager.instance.m_mainPlayer == null)
				selectWeapon = 1;
			else
				selectWeapon = PlayerManager.instance.m_mainPlayer.GetData().curWeapon;

			UIManager.instance.AddNormalUI (UIDefine.DeadUI);
			this.ShowSelectWeapon = true;
	        addTime = 0;
	        CheckWeaponSkill();
	    }
	   
	    /// <summary>
	    /// 关闭原来的页面，打开新的页面
	    /// </summary>
	    public void CloseAndShowSelectWeapon()
	   {
	       ClosePanel();
	       SelectWeaponDataManager.instance.OpenPanel();
	   }

	    public Dictionary<int, int> preWeaponAddExp = new Dictionary<int, int>();

	    /// <summary>
	    /// mEndExp is the server experience plus the added experience; mPreExp uses the amount
	    /// snapshotted at the last close instead. Example: server 100, snapshot 20, added 50 gives
	    /// a start of 120 and an end of 150.
	    /// </summary>
	    private void CheckWeaponSkill()
	    {
	        Dictionary<int, int> addedWeaponExp = PlayerDataManager.instance.selfData.GetAddedWeaponSkill();
	        int curWeaponExp = PlayerDataManager.instance.selfData.GetServerWeaponSkill(selectWeapon);
	        mPreExp = curWeaponExp;
	        if (preWeaponAddExp.ContainsKey(selectWeapon))
	        {
	            mPreExp = curWeaponExp + preWeaponAddExp[selectWeapon];
	        }
	        mEndExp = curWeaponExp;
	        if (addedWeaponExp.ContainsKey(selectWeapon))
	        {
	            mEndExp = curWeaponExp + addedWeaponExp[selectWeapon];
	        }
	        Debug.LogError("初始Exp:" + mPreExp + "结束Exp:" + mEndExp + " 服务器Exp:" + curWeaponExp);
	    }

	    /// <summary>
	    /// 关闭界面
	    /// </summary>
	    public void ClosePanel()
		{
	        SetWeaponSkill();
			UIManager.instance.RemoveNormalUI(UIDefine.DeadUI);
		}

	    public void SetWeaponSkill()
	    {
	        // Cleared before copying, so the snapshot holds exactly the current added experience
	        // with no stale keys.
	        preWeaponAddExp.Clear();
	        Dictionary<int, int> addedWeaponExp = PlayerDataManager.instance.selfData.GetAddedWeaponSkill();
	        foreach (KeyValuePair<int, int> kvp in addedWeaponExp)
	        {
	            preWeaponAddExp.Add(kvp.Key, kvp.Value);
	        }
	    }

	    public float GetWeaponSkill()
	    {
	        return mEndExp;
	    }

	    public void Clear()
	    {
	        preWeaponAddExp.Clear();
	    }

	    public float addTime = 0;
	}
}
