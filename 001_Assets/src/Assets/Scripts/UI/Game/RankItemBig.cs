/*
 * Shows one detailed scoreboard row for a PlayerData set through SetData. RealDisplay highlights
 * the local player and fills in the rank, name, score and a kill/death/support line taken from
 * StatisticManager. It widens the name box to fit its text, refreshes m_size from the laid-out
 * rect, and then gives an experience value to the embedded PlayerLevelItem. Rows with no data
 * still get their size updated before the method returns.
 */
using Assets.Scripts.Data;
using Assets.Scripts.UI.Login;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component.Data;

namespace Assets.Scripts.UI.Game
{
    public class RankItemBig : AbsXMPrefab
    {

        Text mRank;
        Text mName;
        Text mScore;
        Text mKill;
        PlayerLevelItem mLevelItem;
        RectTransform mNameRect;
        PlayerData mPlayerData;

        public RankItemBig()
            : base("UI/RankItemBig")
        {
            m_size = new Rect(0, 0, 0, 42);
        }

        public RankItemBig(GameObject _obj)
            : base(_obj)
        {
            m_size = new Rect(0, 0, 0, 42);
        }

        public void SetData(PlayerData _data)
        {
            mPlayerData = _data;
        }

        protected override void InitGameObject()
        {
            mRank = m_obj.transform.FindChild("Rank").GetComponent<Text>();
            mNameRect = m_obj.transform.FindChild("Name").GetComponent<RectTransform>();
            mName = m_obj.transform.FindChild("Name/Text").GetComponent<Text>();
            mScore = m_obj.transform.FindChild("Score").GetComponent<Text>();
            mKill = m_obj.transform.FindChild("Kill").GetComponent<Text>();
            mLevelItem = new PlayerLevelItem(m_obj.transform.FindChild("Name/LevelItem").gameObject);
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();
            if (mPlayerData != null)
            {
                if (mPlayerData.id == LoginDataManager.instance.playerId)
                {
                    mRank.color = Color.green;
                    mName.color = Color.green;
                    mScore.color = Color.green;
                    mKill.color = Color.green;
                }
                else
                {
                    mRank.color = Color.white;
                    mName.color = Color.white;
                    mScore.color = Color.white;
                    mKill.color = Color.white;
                }

                mName.text = mPlayerData.name;
                // The name box width is the text's preferred width plus 42 (for example, 120
                // becomes 162); the height is kept.
                mNameRect.sizeDelta = new Vector2(mName.preferredWidth + 42, mNameRect.sizeDelta.y);
                mRank.text = mPlayerData.rank + "";
                mScore.text = mPlayerData.curScore + "";

                PlayerScore tmpScore = StatisticManager.instance.AddOrGetPlayerScore(mPlayerData.id);
                // 5 kills, 2 deaths and 3 supports show as "5/2/3".
                mKill.text = tmpScore.KillCount + "/" + tmpScore.DieCount + "/" + tmpScore.SupportCount;
            }

            RectTransform rect = m_obj.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(0, rect.sizeDelta.y);
            m_size = rect.rect;

            // The size refresh above runs even for empty rows; only the level update needs player
            // data.
            if (mPlayerData == null)
            {
                return;
            }

            // Once new experience has arrived, Exp is shown unchanged; otherwise the current score
            // is added on top, so Exp 500 and score 30 give 530.
            if (mPlayerData.hasReceiveNewExp)
            {
                mLevelItem.SetExp(mPlayerData.Exp);
            }
            else
            {
                mLevelItem.SetExp(mPlayerData.Exp + mPlayerData.curScore);
            }
        }
    }
}
