/*
 * Base for UI items that hold an ordered list of child display items and lay them out by an
 * alignment setting. The Add methods attach children and point each child's parent at this
 * container; subclasses later walk m_childList in order when displaying. Removing or clearing only
 * hides children, while DestroyChild and Destroy destroy them. Size and position are reported
 * through XMDisplayLayout, adjusted by m_align.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WELDAREX
{
    namespace UI
    {
        namespace Component
        {
            namespace Data
            {
                public abstract class AbsXMUIComponent : AbsXMUIItem, IXMDisplayDataContainer
                {
                    protected List<IXMDisplayData> m_childList = new List<IXMDisplayData>();
                    /// <summary>
                    /// By default children are laid out from the left, the height grows to fit them
                    /// and the width stays fixed.
                    /// </summary>
                    protected XMAlign m_align = new XMAlign { alignType = XMAlignType.left , matchChildHeight=true, matchChildWidth=false };

                    public void SetAlign(XMAlign _align)
                    {
                        m_align = _align;
                    }

                    /// <summary>
                    /// Ignores null and items already in the list, so adding the same child twice
                    /// leaves it in the list once.
                    /// </summary>
                    public void AddChild(IXMDisplayData _obj)
                    {
                        if (null == _obj)
                        {
                            return;
                        }
                        if(m_childList.Contains(_obj))
                        {
                            return;
                        }
                        _obj.SetParent(this);
                        m_childList.Add(_obj);
                    }

                    /// <summary>
                    /// _index must lie between 0 and Count, as List.Insert requires.
                    /// </summary>
                    public void AddChildAt(int _index, IXMDisplayData _obj)
                    {
                        if (null == _obj)
                        {
                            return;
                        }

                        _obj.SetParent(this);
                        m_childList.Insert(_index, _obj);
                    }

                    /// <summary>
                    /// The new child goes in at the target's current index and pushes the target
                    /// one place later. With children A, B, C and target B the result is A, X, B,
                    /// C. A target that is not a child gives Count, so the new child is appended.
                    /// </summary>
                    public void AddChildBefore(IXMDisplayData _targetObj, IXMDisplayData _obj)
                    {
                        if (null == _obj)
                        {
                            return;
                        }

                        _obj.SetParent(this);

                        int index = GetChildIndex(_targetObj);

                        m_childList.Insert(index, _obj);
                    }

                    /// <summary>
                    /// If the target is not a child, index is Count and the new child is appended.
                    /// </summary>
                    public void AddChildAfter(IXMDisplayData _targetObj, IXMDisplayData _obj)
                    {
                        if (null == _obj)
                        {
                            return;
                        }

                        _obj.SetParent(this);

                        int index = GetChildIndex(_targetObj);

                        // Min keeps the index at most Count, so a missing target (index Count)
                        // still inserts at the end.
                        m_childList.Insert(Mathf.Min(index + 1, m_childList.Count), _obj);
                    }

                    /// <summary>
                    /// Returns Count rather than -1 for items not in the list, which lets the
                    /// insert helpers treat a missing target as the end of the list.
                    /// </summary>
                    public int GetChildIndex(IXMDisplayData _obj)
                    {
                        if (m_childList.Contains(_obj))
                        {
                            return m_childList.IndexOf(_obj);
                        }

                        return m_childList.Count;
                    }

                    /// <summary>
                    /// Hides the child but leaves its GameObject in place; items not in the list
                    /// are ignored.
                    /// </summary>
                    public void RemoveChild(IXMDisplayData _obj)
                    {
                        if (m_childList.Contains(_obj))
                        {
                            m_childList.Remove(_obj);

                             _obj.Hide();
                        }
                    }

                    /// <summary>
                    /// The child is hidden only when _index is below Count; the removal from the
                    /// list runs either way.
                    /// </summary>
                    public void RemoveChildAt(int _index)
                    {
                        if (m_childList.Count > _index )
                        {
                            m_childList[_index].Hide();
                        }
                        m_childList.RemoveAt(_index);
                    }

                    /// <summary>
                    /// Hides every child and empties the list without destroying any GameObject.
                    /// </summary>
                    public void ClearChild()
                    {
                        foreach (IXMDisplayData data in m_childList)
                        {
                            data.Hide();
                        }
                        m_childList.Clear();
                    }

                    public void DestroyChild()
                    {
                        foreach (IXMDisplayData data in m_childList)
                        {
                            data.Destroy();
                        }
                        m_childList.Clear();
                    }

                    /// <summary>
                    /// The transform that children are parented to during Display. It is this
                    /// item's own object unless a subclass overrides it, as the scroll component
                    /// does with its inner content object.
                    /// </summary>
                    public virtual GameObject Container
                    {
                        get 
                        {
                            return m_obj;
                        }
                      
                    }

                    /// <summary>
                    /// Children are destroyed before this item's own object.
                    /// </summary>
                    public override void Destroy()
                    {
                        foreach(IXMDisplayData data in m_childList)
                        {
                            data.Destroy();
                        }

                        base.Destroy();
                    }

                    public override Rect size
                    {
                        get
                        {
                            return XMDisplayLayout.GetTotalSize(m_size, m_align);
                        }
                    }

                    /// <summary>
                    /// Uses the live anchored position once an object exists, otherwise the cached
                    /// position from the base class; either one goes through the alignment
                    /// adjustment.
                    /// </summary>
                    public override Vector2 position
                    {
                        get
                        {
                            if (null == m_obj)
                            {
                                return XMDisplayLayout.GetRealPosition(base.position, m_align);
                            }
                            RectTransform rect = m_obj.GetComponent<RectTransform>();
                            return XMDisplayLayout.GetRealPosition(rect.anchoredPosition, m_align);
                           
                        }
                    }
                }

            }
        }
    }
}
