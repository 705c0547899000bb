/*
 * Tracks whether a left-button drag is in progress on a RectTransform and gives subclasses
 * overridable scroll, drag and late-update hooks. OnBeginDrag and OnEndDrag set and clear
 * mDragging. OnScroll reshapes the wheel delta so it falls on the one enabled axis. OnDrag
 * converts the pointer position into the view's local space through the lazily cached viewRect.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public class ScrollAnimation : UIBehaviour
{
    [SerializeField]
    protected bool mHorizontal = true;

    [SerializeField]
    protected bool mVertical = true;
    public bool horizontal { get { return mHorizontal; } set { mHorizontal = value; } }
    public bool vertical { get { return mVertical; } set { mVertical = value; } }

    protected bool mDragging;
    protected RectTransform mViewRect;

    protected UnityEngine.Vector2 mCurrValue;
    protected UnityEngine.Vector2 mAnimationValue;
    protected float mCurrTime;
    protected float mTotalTime = 0.2f;
    /// <summary>
    /// Negates y first. Then, when exactly one axis is enabled, it moves the larger component onto
    /// that axis and zeroes the other. With only vertical on, a scroll delta of (3, 1) becomes (3,
    /// -1) and then (0, 3).
    /// </summary>
    public virtual void OnScroll(PointerEventData _eventData)
    {
        if (!IsActive())
        {
            return;
        }
        UnityEngine.Vector2 delta = _eventData.scrollDelta;
        delta.y = -delta.y;
        if (vertical && !horizontal)
        {
            if (UnityEngine.Mathf.Abs(delta.x) > UnityEngine.Mathf.Abs(delta.y))
            {
                delta.y = delta.x;
            }
            delta.x = 0;
        }
        if (horizontal && !vertical)
        {
            if (UnityEngine.Mathf.Abs(delta.y) > UnityEngine.Mathf.Abs(delta.x))
            {
                delta.x = delta.y;
            }
            delta.y = 0;
        }
    }

    public virtual void OnBeginDrag(PointerEventData _eventData)
    {
        if (_eventData.button != PointerEventData.InputButton.Left)
            return;

        if (!IsActive())
            return;

        mDragging = true;
    }

    /// <summary>
    /// Ends the drag without checking IsActive, so a drag that began while the component was active
    /// is still closed after it is disabled.
    /// </summary>
    public virtual void OnEndDrag(PointerEventData _eventData)
    {
        if (_eventData.button != PointerEventData.InputButton.Left)
            return;
        mDragging = false;
    }

    protected RectTransform viewRect
    {
        get
        {
            if (mViewRect == null)
            {
                mViewRect = (RectTransform)transform;
            }
            return mViewRect;
        }
    }

    public virtual void OnDrag(PointerEventData _eventData)
    {
        if (_eventData.button != PointerEventData.InputButton.Left)
            return;

        if (!IsActive())
            return;

        UnityEngine.Vector2 deltaPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, _eventData.position, _eventData.pressEventCamera, out deltaPosition);
    }

    protected virtual void LateUpdate()
    {
        
    }
}
