/*
 * Base for every UI item whose Unity GameObject is created on demand by the subclass. Display
 * creates the object if needed and attaches it under the parent container's Container transform or
 * under a plain parent GameObject. It then applies a cached position and either draws at once
 * through RealDisplay or hands drawing to an XMShowHideObj component. Show, Hide and the callback
 * helpers fetch or add that component as needed, and Destroy drops the object so the next Display
 * builds a new one.
 */
using UnityEngine;
using lib.callback;

namespace WELDAREX
{
    namespace UI
    {
        namespace Component
        {
            namespace Data
            {
                public abstract class AbsXMUIItem : IXMDisplayData
                {
                    /// <summary>
                    /// Set by SetParent(container); takes precedence over m_parentObj in Display.
                    /// </summary>
                    protected IXMDisplayDataContainer m_parent;
                    /// <summary>
                    /// Fallback parent, used only when no container with a non-null Container is
                    /// set.
                    /// </summary>
                    protected GameObject m_parentObj;

                    /// <summary>
                    /// Null until CreateGameObject runs, and null again after Destroy.
                    /// </summary>
                    protected GameObject m_obj;
                    /// <summary>
                    /// XMShowHideObj on m_obj, fetched or added on first need and cleared by
                    /// Destroy.
                    /// </summary>
                    protected XMShowHideObj m_showHide;
                    protected Rect m_size;

                    /// <summary>
                    /// Position requested through SetPosition, applied whenever the object exists.
                    /// </summary>
                    protected Vector2 mPosition = Vector2.zero;

                    /// <summary>
                    /// Subclasses place and display their content here. Display calls it directly
                    /// or hands it to the show/hide component.
                    /// </summary>
                    protected abstract void RealDisplay();
                    /// <summary>
                    /// Must assign m_obj; if it stays null, every method that needs the object
                    /// returns early.
                    /// </summary>
                    protected abstract void CreateGameObject();

                    public IXMDisplayDataContainer parent
                    {
                        get
                        {
                            return m_parent;
                        }
                    }

                    public virtual Rect size
                    {
                        get
                        {
                            return m_size;
                        }
                    }

                    public bool displayWhenUpdate
                    {
                        get;

                        set;
                    }

                    /// <summary>
                    /// True until Display has run once, so the first Display always draws
                    /// immediately even when displayWhenUpdate is set.
                    /// </summary>
                    public bool firstUpdate = true;

                    public void Display()
                    {
                        if (m_obj == null)
                        {
                            CreateGameObject();
                        }

                        // Checked again because CreateGameObject may leave m_obj null.
                        if (m_obj == null)
                        {
                            return;
                        }

                        // The object is reparented only when its current parent differs, so
                        // repeated Display calls keep transform changes made since. After a move,
                        // scale is reset to one and local position to zero.
                        if (m_parent != null && m_parent.Container != null && m_obj != null && m_obj.transform.parent != m_parent.Container.transform)
                        {
                            m_obj.transform.SetParent(m_parent.Container.transform);
                            m_obj.transform.localScale = Vector3.one;
                            m_obj.transform.localPosition = Vector3.zero;
                        }
                        else if (m_parentObj != null && m_obj != null && m_obj.transform.parent != m_parentObj.transform)
                        {
                            m_obj.transform.SetParent(m_parentObj.transform);
                            m_obj.transform.localScale = Vector3.one;
                            m_obj.transform.localPosition = Vector3.zero;
                        }

                        // A zero vector counts as no position and is not applied, so a position
                        // set on the object some other way survives.
                        if (mPosition.magnitude > 0)
                        {
                            RectTransform rect = m_obj.GetComponent<RectTransform>();
                            rect.anchoredPosition = mPosition;
                        }

                        // With displayWhenUpdate true, the first call draws now and every later
                        // call hands RealDisplay to the show/hide component.
                        if (displayWhenUpdate && firstUpdate == false)//更新完之后再显示
                        {
                            AddDisplayCallback();
                        }
                        else
                        {
                            RealDisplay();
                        }

                        firstUpdate = false;
                    }

                    /// <summary>
                    /// Stores the position for later Display calls and applies it now if the object
                    /// exists.
                    /// </summary>
                    public virtual void SetPosition(Vector2 _vec)
                    {
                        mPosition = _vec;

                        if (m_obj != null)
                        {
                            RectTransform rect = m_obj.GetComponent<RectTransform>();

                            rect.anchoredPosition = _vec;
                        }
                    }

                    /// <summary>
                    /// Returns the live anchored position once the object exists, otherwise the
                    /// stored value.
                    /// </summary>
                    public virtual Vector2 position
                    {
                        get
                        {
                            if (m_obj != null)
                            {
                                RectTransform rect = m_obj.GetComponent<RectTransform>();

                                return rect.anchoredPosition;
                            }

                            return mPosition;
                        }
                    }

                    /// <summary>
                    /// Creates the object and the show/hide component if needed before registering
                    /// the update; does nothing when no object can be made.
                    /// </summary>
                    protected void AddUpdate(Callback _update)
                    {
                        if (m_obj == null)
                        {
                            CreateGameObject();
                        }

                        if (m_obj == null)
                        {
                            return;
                        }

                        if (m_showHide == null)
                        {
                            m_showHide = m_obj.GetComponent<XMShowHideObj>();

                            if (m_showHide == null)
                            {
                                m_showHide = m_obj.AddComponent<XMShowHideObj>();
                            }
                        }

                        m_showHide.AddUpdate(_update);
                    }

                    protected void AddDisplayCallback()
                    {
                        if (m_obj == null)
                        {
                            CreateGameObject();
                        }

                        if (m_obj == null)
                        {
                            return;
                        }

                        if (m_showHide == null)
                        {
                            m_showHide = m_obj.GetComponent<XMShowHideObj>();

                            if (m_showHide == null)
                            {
                                m_showHide = m_obj.AddComponent<XMShowHideObj>();
                            }
                        }

                        m_showHide.AddDisplayCallback(RealDisplay);
                    }

                    public GameObject gameObject
                    {
                        get
                        {
                            return m_obj;
                        }
                    }

                    public virtual void SetParent(IXMDisplayDataContainer _container)
                    {
                        m_parent = _container;
                    }

                    public virtual void SetParent(GameObject _obj)
                    {
                        m_parentObj = _obj;
                    }

                    /// <summary>
                    /// The object is deactivated first because Unity removes it only at the end of
                    /// the frame. Clearing m_obj means a later Display rebuilds it through
                    /// CreateGameObject.
                    /// </summary>
                    public virtual void Destroy()
                    {
                        if (m_obj != null)
                        {
                            m_obj.SetActive(false);
                            MonoBehaviour.Destroy(m_obj);
                            m_showHide = null;
                            m_obj = null;
                        }
                    }

                    /// <summary>
                    /// Records the last Show or Hide request, even when no object exists yet.
                    /// </summary>
                    protected bool mIsShow = true;

                    /// <summary>
                    /// Hiding goes through the show/hide component rather than calling SetActive on
                    /// the object.
                    /// </summary>
                    public void Hide()
                    {
                        mIsShow = false;
                        if (m_obj == null)
                        {
                            return;
                        }

                        if (m_showHide == null)
                        {
                            m_showHide = m_obj.GetComponent<XMShowHideObj>();

                            if (m_showHide == null)
                            {
                                m_showHide = m_obj.AddComponent<XMShowHideObj>();
                            }
                        }

                        m_showHide.Hide();
                    }

                    public void Show()
                    {
                        mIsShow = true;
                        if (m_obj == null)
                        {
                            return;
                        }

                        if (m_showHide == null)
                        {
                            m_showHide = m_obj.GetComponent<XMShowHideObj>();

                            if (m_showHide == null)
                            {
                                m_showHide = m_obj.AddComponent<XMShowHideObj>();
                            }
                        }

                        m_showHide.Show();
                    }
                }
            }
        }
    }
}
