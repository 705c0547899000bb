/*
 * Base for main screens. Every constructor turns on displayWhenUpdate, and RealDisplay pins the
 * root RectTransform at the local origin with zero sizeDelta, so its size comes only from its
 * anchors, then stores the resulting rect in m_size.
 */
using WELDAREX.UI.Component.Data;
using UnityEngine;

namespace Assets.Scripts.UI
{
    /// <summary>
    /// 主界面的基类
    /// </summary>
    public abstract class AbsMainUI : AbsXMPrefab
    {
        protected AbsMainUI(int _id)
            : base(_id)
        {
            displayWhenUpdate = true;
        }

        protected AbsMainUI(string _name)
            : base(_name)
        {
            displayWhenUpdate = true;
        }

        protected AbsMainUI(GameObject _obj)
            : base(_obj)
        {
            displayWhenUpdate = true;
        }

        protected override void RealDisplay()
        {
            base.RealDisplay();
            var rect = m_obj.GetComponent<RectTransform>();
            rect.localPosition = Vector3.zero;
            rect.sizeDelta = new Vector2(0, 0);
            m_size = rect.rect;
        }
    }
}
