/*
 * Slides the element according to a counter's value, treating the value as progress between a
 * start and end offset chosen by AnimationType, then passes the value on to the base callback.
 */
using UnityEngine;

namespace WELDAREX.UI
{
    public class XMNumberAnimation : XMNumberViewItem
    {
        AnimationType m_type = AnimationType.EnterFromLeft;

        public void SetAnimationType(AnimationType _type)
        {
            m_type = _type;
        }

        protected override void OnCounterValueChange(float _value)
        {
            RectTransform rect = GetComponent<RectTransform>();
            Vector2 startPos = Vector2.zero;
            Vector2 endPos = Vector2.zero;
            // Types without a case keep both offsets at zero, so the element stays at the origin.
            switch (m_type)
            {
                case AnimationType.EnterFromLeft:
                    startPos = new Vector2(-0.3f, 0f);
                    endPos = new Vector2(0f, 0f);
                    break;
                case AnimationType.EnterFromRight:
                    startPos = new Vector2(0.3f, 0f);
                    endPos = new Vector2(0f, 0f);
                    break;
                case AnimationType.EnterFromBottom:
                    startPos = new Vector2(0f, -1f);
                    endPos = new Vector2(0f, 0f);
                    break;
                case AnimationType.EnterFromTop:
                    startPos = new Vector2(0f, 1f);
                    endPos = new Vector2(0f, 0f);
                    break;
                case AnimationType.ExitToLeft:
                    startPos = new Vector2(0f, 0f);
                    endPos = new Vector2(-1f, 0f);
                    break;
                case AnimationType.ExitToRight:
                    startPos = new Vector2(0f, 0f);
                    endPos = new Vector2(1f, 0f);
                    break;
            }
            // Offsets are fractions of the element's own size; e.g. EnterFromLeft, width 200,
            // value 0.5: -0.3 + 0.3 × 0.5 = -0.15, so x = -30. Values outside 0..1 carry past the
            // ends.
            Vector2 curPos = startPos + (endPos - startPos) * _value;
            rect.anchoredPosition = new Vector2(curPos.x * rect.rect.width, curPos.y * rect.rect.height);
            base.OnCounterValueChange(_value);
        }

        /// <summary>
        /// Puts the element back at anchored zero; Unity also calls a method of this name in the
        /// editor when the component is added or reset.
        /// </summary>
        public void Reset()
        {
            RectTransform rect = GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(0f, 0f);
        }
    }
}
