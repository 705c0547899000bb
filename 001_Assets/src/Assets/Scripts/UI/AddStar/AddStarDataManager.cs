/*
 * Holds the star animation state that AddStarAnimationPanel reads and updates every frame.
 * ShowAddStarAnimation opens the panel and zeroes the counters. It takes the total from the
 * player's current score and the starting experience from the player data, then picks how many
 * points each star carries. ClosePanel removes the panel and opens the game end screen.
 */
using lib.config;
using lib.exportConfig;
using lib.singleton;
using Assets.Scripts.UI.Game;
using Assets.Scripts.UI.RoleData;
using UnityEngine;
using Lib.Fight.Data;

namespace Assets.Scripts.UI.AddStar
{
    public class AddStarDataManager:Singleton<AddStarDataManager>
    {
        /// <summary>
        /// 动画时间
        /// </summary>
        public float animationTime
        {
            get;
            set;
        }

        /// <summary>
        /// 动画停留的时间
        /// </summary>
        public float stopTime
        {
            get;
            set;
        }

        /// <summary>
        /// 总共飞的星星
        /// </summary>
        public int totalScore
        {
            get;
            set;
        }
     
        /// <summary>
        /// 当前飞行的星星数
        /// </summary>
        public int flyScore
        {
            get;
            set;
        }
        /// <summary>
        /// 需要增加星星的数量
        /// </summary>
        public int scoreNeedAdd
        {
            get;
            set;
        }
 
        /// <summary>
        /// Float because the panel raises it by a fraction of a star each frame; flyScore counts
        /// launched points and scoreNeedAdd landed points.
        /// </summary>
        public float addedScore
        {
            get;
            set;
        }
        /// <summary>
        /// 刚开始的经验
        /// </summary>
        public int origionExp
        {
            get;
            set;
        }

        /// <summary>
        /// 增加了多少星星。
        /// </summary>
        public int addStar
        {
            get;
            set;
        }

        public void ShowAddStarAnimation()
        {
            Singleton<UIManager>.instance.AddNormalUI(UIDefine.AddStarAnimation);

            animationTime = 0;
            stopTime = 0;
            totalScore = Singleton<PlayerDataManager>.instance.selfData.curScore;
            flyScore = 0;
            scoreNeedAdd = 0;
            addedScore = 0;
            origionExp = Singleton<PlayerDataManager>.instance.selfData.Exp;


            #region 加星数
            addStar = 10;
            // Points per star grow with the total: below 50 gives 10, below 100 gives 12, below
            // 200 gives 15, below 500 gives 20, otherwise 25. A total of 320 gives 20 per star, so
            // 16 stars fly.
            if (totalScore < 50)
            {
                addStar = 10;
            }else if (totalScore < 100)
            {
                addStar = 12;
            }else if (totalScore < 200)
            {
                addStar = 15;
            }else if (totalScore < 500)
            {
                addStar = 20;
            }else
            {
                addStar = 25;
            }
            #endregion
        }

        /// <summary>
        /// Same setup as ShowAddStarAnimation but with a fixed total of 320; the starting
        /// experience still comes from the player data.
        /// </summary>
        public void TestAddStarAnimation()
        {
            Singleton<UIManager>.instance.AddNormalUI(UIDefine.AddStarAnimation);

            animationTime = 0;
            stopTime = 0;
            totalScore = 320;
            flyScore = 0;
            scoreNeedAdd = 0;
            addedScore = 0;
            origionExp = Singleton<PlayerDataManager>.instance.selfData.Exp;

            #region 加星数
            addStar = 10;
            if (totalScore < 50)
            {
                addStar = 10;
            }
            else if (totalScore < 100)
            {
                addStar = 12;
            }
            else if (totalScore < 200)
            {
                addStar = 15;
            }
            else if (totalScore < 500)
            {
                addStar = 20;
            }
            else
            {
                addStar = 25;
            }
            #endregion
        }

        public void ClosePanel()
        {
            Singleton<UIManager>.instance.RemoveNormalUI(UIDefine.AddStarAnimation);
            Singleton<GameEndDataManager>.instance.ShowGameEndUI();
        }
    }
}
