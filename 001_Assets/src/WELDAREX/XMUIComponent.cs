/*
 * General container item that wraps an existing GameObject or makes its own. On display it sizes
 * itself from a requested size, from its parent, or from the laid-out extent of its children.
 * RealDisplay first fixes anchors per axis, then shows and displays each child. It hands the
 * current size to the alignment as limits, lays the children out, and finally replaces any axis
 * that matches children with the layout's extent.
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
                    public class XMUIComponent : AbsXMUIFullComponent
                    {
                        GameObject m_targetObj;

                        bool m_hasBackGround = false;
                        Vector2 m_objSize;
                        
                        public XMUIComponent(GameObject _obj)
                        {
                            m_targetObj = _obj;

                            // Display therefore draws at once on every call instead of handing
                            // drawing to the show/hide component.
                            displayWhenUpdate = false;
                        }

                        public bool hasBackGround
                        {
                            get
                            {
                                return m_hasBackGround;
                            }

                            set
                            {
                                m_hasBackGround = value;
                            }
                        }

                        public string backGroundImg
                        {
                            get;

                            set;
                        }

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

                            // A wrapped object keeps its anchors, and its current size becomes
                            // m_objSize, so it is later pinned at that size. A new object is
                            // stretched across the top of its parent.
                            if (m_targetObj != null)
                            {
                                RectTransform targetRect = m_targetObj.GetComponent<RectTransform>();
                                m_objSize = new Vector2(targetRect.rect.width, targetRect.rect.height);
                            }
                            else
                            {
                                RectTransform rect = m_obj.GetComponent<RectTransform>();

                                rect.anchorMin = new Vector2(0, 1);
                                rect.anchorMax = new Vector2(1, 1);
                                rect.pivot = new Vector2(0, 1);
                                rect.sizeDelta = new Vector2(0, 0);

                            }
                        }

                        /// <summary>
                        /// Takes effect on the next RealDisplay. A zero on an axis means stretch to
                        /// the parent on that axis, unless the alignment matches children there.
                        /// </summary>
                        public void SetSize(float _width, float _height)
                        {
                            m_objSize = new Vector2(_width, _height);
                        }

                        protected override void RealDisplay()
                        {
                            RectTransform rect = m_obj.GetComponent<RectTransform>();
                            // The defaults pin the top-left corner. An axis that matches children
                            // keeps these values until the layout size replaces them.
                            Vector2 minAnchor = new Vector2(0, 1), maxAnchor = new Vector2(0, 1), tSizeDelta = new Vector2(0, 1);
                            
                            // A set width pins the object to the left edge at that width. A width
                            // of 0 stretches it across the parent with a zero delta, giving the
                            // parent's width.
                            if(!m_align.matchChildWidth)
                            {
                                if (m_objSize.x != 0)
                                {
                                    minAnchor.x = 0;
                                    maxAnchor.x = 0;
                                    tSizeDelta.x = m_objSize.x;
                                }
                                else
                                {
                                    minAnchor.x = 0;
                                    maxAnchor.x = 1;
                                    tSizeDelta.x = 0;
                                }
                            }

                            // The same choice is made for height, pinned to the top edge.
                            if(!m_align.matchChildHeight)
                            {
                                if(m_objSize.y != 0)
                                {
                                    minAnchor.y = 1;
                                    maxAnchor.y = 1;
                                    tSizeDelta.y = m_objSize.y;
                                }
                                else
                                {
                                    minAnchor.y = 0;
                                    maxAnchor.y = 1;
                                    tSizeDelta.y = 0;
                                }
                            }

                            rect.anchorMin = minAnchor;
                            rect.anchorMax = maxAnchor;
                            rect.sizeDelta = tSizeDelta;

                            // Read after the anchors are applied, so a stretched axis reports the
                            // parent's extent.
                            Vector2 size = new Vector2(rect.rect.width, rect.rect.height);

                            foreach (IXMDisplayData display in m_childList)
                            {
                                display.Show();
                                display.SetParent(this);
                                display.Display();
                            }

                            // On an axis that matches children, these limits hold the provisional
                            // value: 0 for width or 1 for height.
                            if (m_align != null)
                            {
                                m_align.restrictWidth = size.x ;
                                m_align.restrictHeight = size.y ;
                            }

                            Rect r = XMDisplayLayout.Layout(m_childList, m_align);
                            {
                                // An axis that does not match children keeps its size delta, so a
                                // stretched axis stays at delta 0 and follows its parent.
                                float width = rect.sizeDelta.x;
                                float height = rect.sizeDelta.y;

                                // With the default alignment and no requested size, the width
                                // stretches to the parent and the height becomes the children's
                                // laid-out height.
                                if (m_align.matchChildWidth ) 
                                {
                                    width = r.width;
                                }

                                if(m_align.matchChildHeight)
                                {
                                    height = r.height;
                                }

                                rect.sizeDelta = new Vector2(width, height);

                                // The stored size has its origin at zero, unlike the rect's own
                                // pivot-relative origin.
                                m_size = new Rect(0, 0, rect.rect.width, rect.rect.height);
                            }
                        }
                    }
                }
            }
        }
    }
}
