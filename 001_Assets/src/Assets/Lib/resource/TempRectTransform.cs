/*
 * Holds an anchored position, scale and parent, then copies them onto a RectTransform in one call;
 * scale starts at one on each axis.
 */
using UnityEngine;

namespace Assets.Lib.resource
{
    public class TempRectTransform
    {
        public Vector3 anchoredPosition { get; set; }

        public Vector3 localScale { get; set; }

        public Transform parent { get; set; }

        public TempRectTransform()
        {
            this.localScale = new Vector3(1f, 1f, 1f);
        }

        public void SetGameObject(RectTransform _transform)
        {
            if (_transform == null)
            {
                return;
            }
            // Parenting comes first so the position and scale set below are taken as local to the
            // new parent.
            if (parent != null)
            {
                _transform.SetParent(parent);
            }
            _transform.anchoredPosition = anchoredPosition;
            _transform.localScale = localScale;
        }
    }
}
