/*
 * Fills a statistics row that has a title, a text and an icon. SetData shows or hides the text and
 * the icon depending on whether each string is empty, and moves the text further right when the
 * icon is shown. SetContent and SetImage switch the row to text only or icon only, without
 * changing the title or the text position.
 */
using UnityEngine;
using UnityEngine.UI;
using lib.sprite;
using Assets.Scripts.Data;

namespace Assets.Scripts.UI.Game
{
    public class StatisticItem
    {
        UISpriteItem mIcon;
        Text mContent;
        Text mTitle;
        GameObject mObj;

        public StatisticItem(GameObject _obj)
        {
            mObj = _obj;
            mIcon = new UISpriteItem(_obj.transform.FindChild("Icon").GetComponent<Image>());
            mContent = _obj.transform.FindChild("Content").GetComponent<Text>();
            mTitle = _obj.transform.FindChild("Title").GetComponent<Text>();
        }

        public void SetData(StatisticData _data)
        {
            mTitle.text = _data.title;
            // Null or empty content hides the text object instead of showing an empty label.
            if (!string.IsNullOrEmpty(_data.content))
            {
                mContent.gameObject.SetActive(true);
                mContent.text = _data.content;
            }
            else
            {
                mContent.gameObject.SetActive(false);
            }
            if (!string.IsNullOrEmpty(_data.icon))
            {
                mIcon.gameObject.SetActive(true);
                mIcon.SetSprite(_data.icon);
                // When an icon is shown, the text sits at x 170; without an icon it moves to x 70.
                mContent.rectTransform.anchoredPosition = new Vector2(170, 0);
            }
            else
            {
                mIcon.gameObject.SetActive(false);
                mContent.rectTransform.anchoredPosition = new Vector2(70, 0);
            }
        }

        public void SetContent(string _text)
        {
            // Null is turned into an empty string so the label shows blank; the icon is always
            // hidden here.
            if (string.IsNullOrEmpty(_text))
            {
                _text = "";
            }
            mContent.gameObject.SetActive(true);
            mContent.text = _text;
            mIcon.gameObject.SetActive(false);
        }

        public void SetImage(string _icon)
        {
            // Only the icon is shown; the text keeps whatever position SetData last gave it.
            mContent.gameObject.SetActive(false);
            mIcon.gameObject.SetActive(true);
            mIcon.SetSprite(_icon);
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
