/*
 * Shows a small upgrade marker. SetType maps types 1, 2 and 3 to the letters P, S and C on a text
 * label and hides the background image. Any other value hides the text and shows the image
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Game
{
    public class UpgradeItem
    {
        Text mText;
        Image mBg;

        public UpgradeItem(GameObject _obj)
        {
            mText = _obj.transform.FindChild("Text").GetComponent<Text>();
            mBg = _obj.transform.FindChild("Image").GetComponent<Image>();
        }

        public void SetType(int _type)
        {
            // Each branch sets the active state of both objects, so calling SetType again with
            // another type fully replaces the previous look.
            switch (_type)
            {
                case 1://攻击
                    mBg.gameObject.SetActive(false);
                    mText.gameObject.SetActive(true);
                    mText.text = "P";
                    break;
                case 2://生命
                    mBg.gameObject.SetActive(false);
                    mText.gameObject.SetActive(true);
                    mText.text = "S";
                    break;
                case 3://弹夹
                    mBg.gameObject.SetActive(false);
                    mText.gameObject.SetActive(true);
                    mText.text = "C";
                    break;
                default://暂时没有
                    mBg.gameObject.SetActive(true);
                    mText.gameObject.SetActive(false);
                    break;
            }
        }
    }
}
