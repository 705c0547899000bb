/*
 * Simple container item that either wraps an existing GameObject or builds one stretched across
 * the top of its parent. On display it shows and displays each child in list order. Each child's
 * transform is moved to the end of the sibling order in turn, so their stacking matches
 * m_childList.
 */
using UnityEngine;
using WELDAREX.UI.Component.Data;

namespace WELDAREX
{
    namespace UI
    {
        namespace Component
        {
            namespace Data
            {
                namespace UI
                {
                    public class XMComponent : AbsXMUIFullComponent
                    {
                        GameObject m_targetObj;
                 
                        bool m_hasBackGround = false;

                        public XMComponent(GameObject _obj)
                        {
                            m_targetObj = _obj;
                        }

                        /// <summary>
                        /// An object passed to the constructor is used as it is, apart from gaining
                        /// a RectTransform. Only a newly made object gets top-stretch anchors with
                        /// a zero size delta, which makes it as wide as its parent and zero high.
                        /// </summary>
                        protected override void CreateGameObject()
                        {
                            m_obj = m_targetObj;
                            if (m_obj == null)
                            {
                                m_obj = new GameObject("XMUIComponent");
                            }

                            if (m_obj.GetComponent<RectTransform>() == null)
                            {
                                m_obj.AddComponent<RectTransform>();
                            }

                            if (m_targetObj != null)
                            {
                                return;
                            }

                            RectTransform rect = m_obj.GetComponent<RectTransform>();

                            rect.anchorMin = new Vector2(0, 1);
                            rect.anchorMax = new Vector2(1, 1);
                            rect.pivot = new Vector2(0, 1);
                            rect.sizeDelta = new Vector2(0, 0);
                        }

                        protected override void RealDisplay()
                        {
                            // Each child is reparented to this item before Display so its object
                            // lands under Container. Calling SetAsLastSibling in list order means
                            // later children draw on top.
                            foreach (IXMDisplayData display in m_childList)
                            {
                                display.Show();
                                display.SetParent(this);
                                display.Display();

                                if (display.gameObject != null)
                                {
                                    display.gameObject.transform.SetAsLastSibling();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
