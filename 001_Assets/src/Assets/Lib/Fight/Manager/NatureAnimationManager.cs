/*
 * Singleton that registers itself with TickManager when first constructed. It acts only on nature
 * frames, passing the delta to every INatureAnimation held in mAnimations; its logic and display
 * callbacks do nothing.
 */
using System.Collections.Generic;
using lib.exportConfig;
using UnityEngine;
using lib.utils;
using lib.singleton;
using lib.Manager;
using WELDAREX.UI.Component.Data;
using lib.Data;
using Lib.List;

namespace Assets.Lib.Fight.Manager
{
	public class NatureAnimationManager : Singleton<NatureAnimationManager>, ITick
	{
		private ListForUpdate<INatureAnimation> mAnimations = new ListForUpdate<INatureAnimation>();
		public NatureAnimationManager()
		{
			TickManager.instance.AddTick(this);
		}
		public void OnLogicFrame(int _deltaTime)
		{
		}
		public void OnDisplayFrame(int _deltaTime)
		{
		}
		public void OnDisplayFrameEnd()
		{
		}

		public void OnNatureFrame(int _deltaTime)
		{
			// The list is flagged as being iterated for the duration of the loop.
			mAnimations.isUpdate = true;
			List<INatureAnimation> _list = mAnimations.list;
			foreach (INatureAnimation _item in _list)
			{
				_item.OnNatureFrame(_deltaTime);
			}
			mAnimations.isUpdate = false;
		}
	}
}
