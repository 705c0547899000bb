/*
 * Drives a single skill button. SetSkill looks up an ExchangeConfig by id and either shows the
 * button with the config's icon on both images or hides it. Clicks go to
 * GameInputManager.OnChangeSkill. ChangeState turns a progress value into the fill of the overlay
 * image and a whole-number counter.
 */
using UnityEngine;
using UnityEngine.UI;
using lib.sprite;
using lib.exportConfig;
using lib.config;

namespace Assets.Scripts.UI.Game.Skill
{
    public class SkillItem2
    {
        GameObject mObj;
        Button mBtn;
        UISpriteItem mImage;
        UISpriteItem mSkillImg;
        Text mText;

        public SkillItem2(GameObject _go)
        {
            mObj = _go;
            mImage = new UISpriteItem(mObj.transform.FindChild("Image").GetComponent<Image>());
            mSkillImg = new UISpriteItem(mObj.GetComponent<Image>());
            mText = mObj.transform.FindChild("Text").GetComponent<Text>();

            mBtn = mObj.transform.GetComponent<Button>();

            mBtn.onClick.AddListener(OnSwitchSkill);
        }

        void OnSwitchSkill()
        {
            GameInputManager.instance.OnChangeSkill();
        }

        public void ChangeState(float _progress)
        {
            // The fill shrinks as progress grows: progress 0.25 leaves 0.75 of the overlay filled.
            mImage.image.fillAmount = 1 - _progress;

            // Progress of 0 or less hides the counter completely.
            if (_progress <= 0)
            {
                mText.gameObject.SetActive(false);
            }
            else
            {
                mText.gameObject.SetActive(true);
                // The counter is progress × 21000 / 1000 + 1, truncated to int: 0.5 gives 11.5,
                // shown as 11, and 1 gives 22.
                mText.text = (int)(_progress * 21000 / 1000 + 1) + "";
            }
        }

        public void SetSkill(int _skill)
        {
            ExchangeConfig tmpSkill = ConfigManager.instance.GetConfigByKey<ExchangeConfig>(ConfigIndex.Exchange, _skill);
            // A null config hides the whole button instead of setting any sprite.
            if (tmpSkill != null)
            {
                Show();
                mSkillImg.SetSprite(tmpSkill.icon);
                mImage.SetSprite(tmpSkill.icon);
            }
            else
            {
                Hide();
            }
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
