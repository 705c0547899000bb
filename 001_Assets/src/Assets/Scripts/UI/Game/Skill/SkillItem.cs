/*
 * Wraps a skill-switch button that holds two SkillState children. A click goes to
 * GameInputManager.OnChangeSkill. ChangeState drives both children with one progress value in
 * opposite directions, so the shoot state fades out while the defend state fades in.
 */
using UnityEngine;
using UnityEngine.UI;
using lib.sprite;

namespace Assets.Scripts.UI.Game.Skill
{
    public class SkillItem
    {
        GameObject mObj;
        SkillState mShootItem;
        SkillState mDefendItem;
        Button mBtn;

        public SkillItem(GameObject _go)
        {
            mObj = _go;

            // The shoot state is bound to the SkillBtn2 child and the defend state to SkillBtn1.
            mShootItem = new SkillState(mObj.transform.FindChild("SkillBtn2").gameObject);
            mDefendItem = new SkillState(mObj.transform.FindChild("SkillBtn1").gameObject);
            mBtn = mObj.transform.GetComponent<Button>();

            mBtn.onClick.AddListener(OnSwitchSkill);
        }

        void OnSwitchSkill()
        {
            GameInputManager.instance.OnChangeSkill();
        }

        public void ChangeState(float _progress)
        {
            // At progress 1 the defend state is fully shown at scale 1 and x 20, while the shoot
            // state sits at scale 0.5 and x 0 with its second image opaque.
            mShootItem.PlayOffAnimation(_progress);
            mDefendItem.PlayOnAnimation(_progress);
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
