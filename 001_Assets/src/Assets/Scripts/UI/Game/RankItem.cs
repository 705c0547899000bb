/*
 * Shows one compact ranking row. SetData stores a PlayerData, and the base prefab's display pass
 * then calls RealDisplay. RealDisplay colours the row green for the logged-in player and white for
 * others, writes the rank, name and score, and then refreshes m_size from the laid-out
 * RectTransform so the owner gets the row's actual size.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Data;
using Assets.Scripts.UI.Login;
using WELDAREX.UI.Component.Data;

namespace Assets.Scripts.UI.Game
{
    public class RankItem : AbsXMPrefab
    {
        Text mPlayerName;
        Text mScore;
        PlayerData mPlayerData;

        public RankItem()
            : base("UI/RankItem")
        {
            // The height starts at 25 before layout; RealDisplay later replaces the whole rect
            // with the real one.
            m_size = new Rect(0, 0, 0, 25);
        }

        public RankItem(GameObject _obj)
            : base(_obj)
        {
            m_size = new Rect(0, 0, 0, 25);
        }

        public void SetData(PlayerData _data)
        {
            mPlayerData = _data;
        }

        protected override void InitGameObject()
        {
            mPlayerName = m_obj.transform.FindChild("PlayerName").GetComponent<Text>();
            mScore = m_obj.transform.FindChild("Score").GetComponent<Text>();
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();

            if (mPlayerData != null)
            {
                if (mPlayerData.id == LoginDataManager.instance.playerId)
                {
                    mPlayerName.color = Color.green;
                    mScore.color = Color.green;
                }
                else
                {
                    mPlayerName.color = Color.white;
                    mScore.color = Color.white;
                }
            

				// Rank 3 and name "X" produce "No.3 X".
				mPlayerName.text = "No."+mPlayerData.rank +" "+ mPlayerData.name;
                mScore.text = mPlayerData.curScore.ToString();
            }
            RectTransform rect = m_obj.GetComponent<RectTransform>();
            // A width delta of 0 makes the row as wide as its anchors span, so m_size takes its
            // width from the parent and keeps the prefab's height.
            rect.sizeDelta = new Vector2(0, rect.sizeDelta.y);
            m_size = rect.rect;
        }
    }
}
