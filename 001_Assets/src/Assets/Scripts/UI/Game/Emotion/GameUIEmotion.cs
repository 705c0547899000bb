/*
 * The emotion bar on the fight screen. At setup, InitGameObject builds one button per emotion
 * config id, sorted ascending and laid out in a single row under List. Each button wraps a
 * OneEmotion that loads its icon prefab. Clicking the open button toggles List. Clicking an
 * emotion sends its id as an AddEmotion action and closes the list. RealDisplay reapplies the open
 * state on each redraw.
 */
using System.Collections.Generic;
using Assets.Lib.config;
using lib.config;
using lib.exportConfig;
using lib.singleton;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component.Data;

namespace Assets.Scripts.UI.Game.Emotion
{
    /// <summary>
    /// 战斗界面的表情栏：点 Button 展开或收起 List，List 里每个表情（表情表 15，按 id 排成一行）
    /// 一个按钮，点了就把表情发出去（AddEmotion），然后收起。
    /// </summary>
    public class GameUIEmotion : AbsXMPrefab
    {
        /// <summary>
        /// Width and height of one emotion button in the list.
        /// </summary>
        private const float ItemSize = 80f;

        private Button mBtnOpen;
        private GameObject mList;
        private bool mIsOpen;
        private List<OneEmotion> mEmotionList = new List<OneEmotion>();

        public GameUIEmotion(GameObject _obj) : base(_obj)
        {
        }

        protected override void InitGameObject()
        {
            mBtnOpen = m_obj.transform.FindChild("Button").GetComponent<Button>();
            mList = m_obj.transform.FindChild("List").gameObject;
            mBtnOpen.onClick.AddListener(OnClickOpen);

            List<int> _idList = new List<int>(Singleton<ConfigManager>.instance.GetConfigDic<EmotionConfig>(ConfigIndex.Emotion).Keys);
            _idList.Sort();
            for (int i = 0; i < _idList.Count; i++)
            {
                // _id is declared inside the loop, so each click lambda captures its own id rather
                // than the shared counter i.
                int _id = _idList[i];
                GameObject _item = new GameObject("Emotion" + _id);
                RectTransform _rect = _item.AddComponent<RectTransform>();
                _rect.SetParent(mList.transform, false);
                _rect.localScale = Vector3.one;
                _rect.sizeDelta = new Vector2(ItemSize, ItemSize);
                // Items sit side by side from the list origin; for example, the third id (i = 2)
                // is placed at x = 160, y = 0.
                _rect.anchoredPosition = new Vector2(i * ItemSize, 0f);

                Button _btn = _item.AddComponent<Button>();
                _btn.targetGraphic = _item.AddComponent<Image>();
                _btn.onClick.AddListener(() => OnClickEmotion(_id));

                // The icon loads under this button's own RectTransform at its origin, at scale 1,
                // and is visible once it has loaded.
                mEmotionList.Add(new OneEmotion(_id, _rect, Vector2.zero, 1f, true));
            }
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();
            mList.SetActive(mIsOpen);
        }

        private void OnClickOpen()
        {
            mIsOpen = !mIsOpen;
            mList.SetActive(mIsOpen);
        }

        private void OnClickEmotion(int _id)
        {
            GameLogic.instance.SendAction(InputActionDefine.AddEmotion, _id);
            mIsOpen = false;
            mList.SetActive(false);
        }
    }
}
