/*
 * Keeps the rank markers and the crown marker in step with the game. Each Update reads the ranked
 * player list and, for the first three entries whose score is at least 80, positions a PlayerPoint
 * in the player's team colour, labelled with its rank. It then places the crown marker on the
 * crown holder or the dropped crown item. ShowCrownPoint and HideCrownPoint only change what the
 * next Update draws.
 */
using Assets.Lib.Fight.Effect;
using Assets.Lib.Fight.Manager.Event;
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

namespace Assets.Scripts.UI.Game.PlayerPoint
{
    public class PlayerPointManager : Singleton<PlayerPointManager>
    {
        List<PlayerPoint> mPlayerPoint = new List<PlayerPoint>();
        PlayerPoint mCrownPoint;

        IRole mCrownRole;
        DropItem mCrownItem;
        bool mShowCrownPoint;


        public void Update()
        {
            List<Assets.Scripts.Data.PlayerData> _rankList = Singleton<PlayerDataManager>.instance.GetPlayerList();
            for(int i = 0;i < 3 && i < _rankList.Count; i++)
            {
                if (_rankList[i].curScore >= 80)
                {
                    // Markers come from the object pool and are indexed by rank, so the list grows
                    // to cover index i and is reused afterwards.
                    while (mPlayerPoint.Count <= i)
                    {
                        mPlayerPoint.Add(Assets.Lib.Fight.Manager.ObjectPool.GetObject<PlayerPoint>());
                    }
                    Player _player = Singleton<lib.Manager.PlayerManager>.instance.GetPlayer(_rankList[i].id);
                    // A dead player keeps the slot but its marker is hidden.
                    if(_player.Hp > 0)
                    {
                        mPlayerPoint[i].SetColor(global::Lib.Define.TeamColorDefine.GetColor(_player.TeamId));
                        mPlayerPoint[i].SetText((i + 1).ToString());
                        mPlayerPoint[i].SetPosition(_player.data.displayMoveData.position);
                    }
                    else
                    {
                        mPlayerPoint[i].Clear();
                    }
                }
                else if (mPlayerPoint.Count > i)
                {
                    // Below a score of 80 the marker at that rank is hidden; the count check skips
                    // ranks that never had one.
                    mPlayerPoint[i].Clear();
                }
            }

            if (mShowCrownPoint)
            {
                // The crown marker is created directly with new rather than taken from the pool.
                if (mCrownPoint == null)
                {
                    mCrownPoint = new PlayerPoint();
                }
                mCrownPoint.SetText("皇");
                mCrownPoint.SetColor(Color.yellow);
                // A role takes priority over a dropped item; with neither, the marker is hidden.
                if (mCrownRole != null)
                {
                    mCrownPoint.SetPosition(mCrownRole.data.displayMoveData.position);
                }else if(mCrownItem != null)
                {
                    mCrownPoint.SetPosition(mCrownItem.position);
                }else
                {
                    mCrownPoint.Clear();
                }
            }else
            {
                if(mCrownPoint != null)
                {
                    mCrownPoint.Clear();
                }
            }
        }

        public void ShowCrownPoint(IRole _role)
        {
            // The two overloads are exclusive: setting the role clears the item and the reverse,
            // and each forwards the holder to CrownBossEventManager.
            mShowCrownPoint = true;
            mCrownRole = _role;
            mCrownItem = null;
            Singleton<CrownBossEventManager>.instance.SetCrownItem(_role);
        }

        public void ShowCrownPoint(DropItem _item)
        {
            mShowCrownPoint = true;
            mCrownItem = _item;
            mCrownRole = null;
            Singleton<CrownBossEventManager>.instance.SetCrownItem(_item);
        }

        public void HideCrownPoint()
        {
            // Only the flag changes; the marker is hidden by the next Update.
            mShowCrownPoint = false;
        }

        public void Clear()
        {
            foreach(PlayerPoint _playerPoint in mPlayerPoint)
            {
                _playerPoint.Clear();
            }
            if(mCrownPoint != null)
            {
                mCrownPoint.Clear();
            }
            mShowCrownPoint = false;
        }
    }
}
