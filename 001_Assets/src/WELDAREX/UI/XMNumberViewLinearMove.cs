/*
 * Moves its RectTransform's anchored position along the straight line from StartPos to EndPos as
 * the counter value from XMNumberViewItem changes. It then passes the value on to the base
 * handler.
 */
using UnityEngine;

namespace WELDAREX.UI
{
    /// <summary>
    /// 位置线性移动变化
    /// </summary>
    public class XMNumberViewLinearMove : XMNumberViewItem
    {
        [SerializeField]
        protected Vector3 m_StartPos;

        [SerializeField]
        protected Vector3 m_EndPos;

        [SerializeField]
        protected float m_StartValue;

        public Vector3 StartPos
        {
            get
            {
                return this.m_StartPos;
            }
            set
            {
                this.m_StartPos = value;
            }
        }

        public Vector3 EndPos
        {
            get
            {
                return this.m_EndPos;
            }
            set
            {
                this.m_EndPos = value;
            }
        }

        public float StartValue
        {
            get
            {
                return this.m_StartValue;
            }
            set
            {
                this.m_StartValue = value;
            }
        }

        protected override void OnCounterValueChange(float _value)
        {
            // StartValue shifts the incoming value to give the interpolation factor. For example,
            // StartValue 0.2 plus value 0.3 gives 0.5, the midpoint. The factor is not clamped, so
            // values outside 0 to 1 place the rect beyond either end.
            float _CurValue = this.StartValue + _value;

            RectTransform rect = this.transform.GetComponent<RectTransform>();

            rect.anchoredPosition = this.StartPos + (this.EndPos - this.StartPos) * _CurValue;

            base.OnCounterValueChange(_value);
        }
    }
}
