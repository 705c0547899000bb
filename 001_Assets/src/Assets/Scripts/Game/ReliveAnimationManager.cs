/*
 * Singleton that owns the active ReliveItem and DeadGoBackItem animations and drives them. Nature
 * frames are forwarded to every item. On logic frames each item is ticked, and those reporting
 * complete are destroyed and dropped. Display frames do nothing.
 */
using System.Collections.Generic;
using WELDAREX.UI.Component.Data;
using lib.Manager;
using UnityEngine;
using lib.singleton;

namespace Assets.Scripts.Game
{
    public class ReliveAnimationManager : Singleton<ReliveAnimationManager>, ITick, INatureAnimation, ILogicItem, IDisplayItem
    {
        List<ReliveItem> mList = new List<ReliveItem>();
        List<DeadGoBackItem> mGoBackList = new List<DeadGoBackItem>();

        public void AddReliveAnimation(global::Lib.Role.Player _player)
        {
            mList.Add(new ReliveItem(_player));
        }

        public void AddGoBackItem(global::Lib.Role.Player _player)
        {
            mGoBackList.Add(new DeadGoBackItem(_player));
        }

        /// <summary>
        /// Destroys the item even if it is not in the list; in that case List.Remove just returns
        /// false.
        /// </summary>
        public void RemoveAnimation(ReliveItem _item)
        {
            _item.Destroy();
            mList.Remove(_item);
        }

        public void RemoveAnimation(DeadGoBackItem _goBackItem)
        {
            _goBackItem.Destroy();
            mGoBackList.Remove(_goBackItem);
        }

        #region INatureAnimation implementation
        /// <summary>
        /// Nothing is removed here, so a completed item still receives nature frames until the next
        /// logic frame.
        /// </summary>
        public void OnNatureFrame(int _deltaTime)
        {
            foreach(ReliveItem data in mList)
            {
                data.OnNatureFrame(_deltaTime);
            }

            foreach(DeadGoBackItem data in mGoBackList)
            {
                data.OnNatureFrame(_deltaTime);
            }
        }
        #endregion

        #region ILogicItem implementation
        public void OnLogicFrame(int _deltaTime)
        {
            // Completed items are gathered first and removed after the loop, because removing from
            // a List inside its own foreach throws InvalidOperationException.
            List<ReliveItem> removeList = new List<ReliveItem>();
            foreach(ReliveItem data in mList)
            {
                data.OnLogicFrame(_deltaTime);
                if(data.complete)
                {
                    removeList.Add(data);
                }
            }
            foreach(ReliveItem data in removeList)
            {
                RemoveAnimation(data);
            }

            // Within one logic frame, revive items are handled before tomb items.
            List<DeadGoBackItem> removeGoBackList = new List<DeadGoBackItem>();
            foreach(DeadGoBackItem data in mGoBackList)
            {
                data.OnLogicFrame(_deltaTime);
                if(data.complete)
                {
                    removeGoBackList.Add(data);
                }
            }
            foreach(DeadGoBackItem data in removeGoBackList)
            {
                RemoveAnimation(data);
            }
        }
        #endregion

        #region IDisplayItem implementation
        public void OnDisplayFrame(int _deltaTime)
        {
        }

        public void OnDisplayFrameEnd()
        {
        }
        #endregion
    }
}
