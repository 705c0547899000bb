/*
 * Stores local position, scale, parent and Euler angles, then applies them to a GameObject's
 * transform, parenting first so the later values count relative to the new parent.
 */
using UnityEngine;

namespace Assets.Lib.resource
{
    public class TempTransform
    {
        public Vector3 localPosition { get; set; }


        public Vector3 localScale { get; set; }


        public Transform parent { get; set; }


        public Vector3 eulerAngles { get; set; }


        public Vector3 rotation { get; set; }

        public TempTransform()
        {
            localScale = new Vector3(1f, 1f, 1f);
        }

        public void SetGameObject(GameObject _obj)
        {
            if (parent != null)
            {
                _obj.transform.SetParent(parent);
            }
            _obj.transform.localPosition = localPosition;
            _obj.transform.localScale = localScale;
        
            // eulerAngles on a Transform is world-space rotation, unlike the local position and
            // scale above.
            _obj.transform.eulerAngles = eulerAngles;
        }
    }
}
