/*
 * Configures a listener and a linear-move item together so that the listener's value range matches
 * how far the item overflows its view along one axis.
 */
using UnityEngine;

namespace WELDAREX.UI
{
    public class XMNumberUtils
    {
        public static void SetScrollItemVerticle(XMNumberScrollListener _listener, XMNumberViewLinearMove _moveItem)
        {
            _listener.isVerticle = true;
            RectTransform viewRect = _listener.GetComponent<RectTransform>();
            RectTransform rect = _moveItem.GetComponent<RectTransform>();
            // Content that fits gives the range 0 to 0. Otherwise the maximum is the overflow
            // measured in view heights: content 1000 high in a 400 view gives 0 to 1.5.
            if (rect.rect.height <= viewRect.rect.height)
            {
                _listener.SetDestList(0, 0, 2);
            }
            else
            {
                _listener.SetDestList(0, (rect.rect.height - viewRect.rect.height) / viewRect.rect.height, 2);
            }
            
            _moveItem.StartPos = new Vector3(0, 0, 0);
            // EndPos lies one view height along y, the same unit the listener's value counts in.
            _moveItem.EndPos = new Vector3(0, viewRect.rect.height, 0);
        }

        /// <summary>
        /// Unlike the vertical version, this does not set the listener's orientation; the end
        /// position is placed on the x axis.
        /// </summary>
        public static void SetScrollItemHorizon(XMNumberScrollListener _listener, XMNumberViewLinearMove _moveItem)
        {
            RectTransform viewRect = _listener.GetComponent<RectTransform>();
            RectTransform rect = _moveItem.GetComponent<RectTransform>();
            if (rect.rect.width <= viewRect.rect.width)
            {
                _listener.SetDestList(0, 0, 2);
            }
            else
            {
                // The horizontal range runs negative: content 1000 wide in a 400 view gives -1.5
                // to 0.
                _listener.SetDestList((viewRect.rect.width - rect.rect.width) / viewRect.rect.width, 0, 2);
            }

            _moveItem.StartPos = new Vector3(0, 0, 0);
            _moveItem.EndPos = new Vector3(viewRect.rect.width, 0, 0);
        }
    }
}
