/*
 * Singleton that holds the previous and new LadderTournament for the rank-change UI. PlayAnimation
 * must run first: it builds both tournaments from star and legend values and writes Describe.
 * StartPlay opens UIDefine.LevelChangeAnimation only when both tournaments exist, and that panel
 * reads them. ResetAnimation compares server values with the stored tournaments and only logs an
 * error when they differ; it changes nothing.
 */
using UnityEngine;
using Assets.Scripts.Data;
using Assets.Scripts.UI;
using Assets.Scripts.UI.RoleData;
using lib.singleton;

public class RankDataManager : Singleton<RankDataManager>
{
    public LadderTournament preTournament;
    public LadderTournament endTournament;

    public string Describe { get; set; }
    public void PlayAnimation(int _preStar, int _preLegend, int _newStar, int _newLegend, int _rank = -1)
    {
        // Negative star counts are clamped to 0 before building the tournaments; for example, −1
        // becomes 0.
        if (_preStar < 0)
        {
            _preStar = 0;
        }
        if (_newStar < 0)
        {
            _newStar = 0;
        }
        // A rank of −1 is the default and means the rank is taken from the local player's data.
        if (_rank == -1)
        {
            _rank = Singleton<PlayerDataManager>.instance.selfData.rank;
        }
        preTournament = new LadderTournament();
        preTournament.SetStar(_preStar);
        preTournament.SetLegend(_preLegend);

        endTournament = new LadderTournament();
        endTournament.SetStar(_newStar);
        endTournament.SetLegend(_newLegend);

        Debug.Log("初始Rank:" + preTournament.rank + "结束Rank:" + endTournament.rank);

        // Only the direction of the change is stated. For example, rank 3 with stars going from 10
        // to 11 gives "第3名 加一星", and any drop gives "降一星" whatever its size.
        Describe = "第" + _rank + "名";
        if (_preStar > _newStar)
        {
            Describe += " 降一星";
        }
        else if (_preStar < _newStar)
        {
            Describe += " 加一星";
        }
        else
        {
            Describe += " 星数不变";
        }
    }

	public void ResetAnimation(int _preStar, int _preLegend, int _newStar, int _newLegend, int _rank = -1)
	{
		// Needs PlayAnimation to have run first; if preTournament or endTournament is still null,
		// reading .star throws NullReferenceException.
		if (_preStar == this.preTournament.star && _newStar == this.endTournament.star) 
		{
			return;
		}
		Debug.LogError("服务器的星星数和客户端计算结果不一致！！！服务器结果之前的状态：" + _preStar + " _newStar:" + _newStar + " 客户端状态：" + this.preTournament.star + " 结束Star:" + this.endTournament.star );
	}


    public void StartPlay()
    {
        // Nothing is shown unless PlayAnimation has built both tournaments.
        if (preTournament != null && endTournament != null)
        {
            Singleton<UIManager>.instance.AddNormalUI(UIDefine.LevelChangeAnimation);
        }
    }
}
