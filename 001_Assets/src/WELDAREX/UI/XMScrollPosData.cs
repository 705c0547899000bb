/*
 * Snapshot of a scroll value and the stops around it, filled in by XMNumberScrollListener.
 */
using UnityEngine;

namespace WELDAREX.UI
{
    public class XMScrollPosData
    {
        public float unitSize;

        /// <summary>
        /// 寻找小于当前位置的位置的前坐标
        /// </summary>
        public int minDestIndex;
        public int maxDestIndex;
        public float minDestValue;
        public float maxDestValue;
        public float currValue;
        /// <summary>
        /// Fractional stop index by linear interpolation: stops 0.25 at index 1 and 0.5 at index 2
        /// with value 0.375 give 1.5.
        /// </summary>
        public float currDestIndex
        {
            get
            {
                if (maxDestIndex == minDestIndex)
                {
                    return maxDestIndex;
                }
                return (currValue - minDestValue) / (maxDestValue - minDestValue) * (maxDestIndex - minDestIndex) + minDestIndex;
            }
        }

        public XMNumberScrollListener mNumberScroll;

    }
}
