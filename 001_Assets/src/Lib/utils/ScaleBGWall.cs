/*
 * Resizes a square UI map background, its floor and its four border walls to the side length
 * mBGSize, and runs in edit mode as well as play mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace lib.utils
{ 
	/// <summary>
	/// UI地图背景墙，根据地图大小，自动调整尺寸
	/// </summary>
    [ExecuteInEditMode]
	public class ScaleBGWall : MonoBehaviour
    {
        /// <summary>
        /// At this side length the wall segments keep their base width of 67.
        /// </summary>
        const float DefaultBGSize = 80;

        float mPreBGSize = 80f;
        float mScale = 1f;

        public float mBGSize = 80f;

	    void ScaleFloor(){
	        Image bgImage = GetComponent<Image>();
	        if (bgImage != null)
	        {
				RectTransform rect1 = bgImage.transform as RectTransform;
	            rect1.sizeDelta = new Vector2(mBGSize, mBGSize);
            }

            Image floorImage = GetComponentInChild<Image>("Floor");
            if (floorImage != null)
            {
				RectTransform rect = floorImage.transform as RectTransform;
				// The floor stays 5 units smaller than the background, so a size of 100 gives a 95
				// by 95 floor.
				rect.sizeDelta = new Vector2 (mBGSize - 5, mBGSize - 5);
			}

			RectTransform rectMain = transform as RectTransform;
			rectMain.sizeDelta = new Vector2(mBGSize, mBGSize);
		}

        /// <summary>
        /// 墙壁缩放
        /// </summary>
        void ScaleWall()
        {
			RectTransform wall = transform.FindChild ("wall") as RectTransform;
			if (wall == null)
				return;
			
			wall.sizeDelta = new Vector2 (mBGSize, mBGSize);
			string[] wallNames = { "wall11", "wall12", "wall13", "wall14" };
			//宽67
			//高2.76
			float width=67 + mBGSize - DefaultBGSize;
			float height=2.76f;
			for (int i = 0; i < wallNames.Length; ++i)
			{
				string path="wall/"+wallNames[i];
				RectTransform wallObj = transform.FindChild (path) as RectTransform;
				if (wallObj != null) {
					wallObj.sizeDelta = new Vector2 (width, height);
				}
			}
		}

        private T GetComponentInChild<T>(string _path)
        {
            // FindChild takes a path relative to this transform; a missing child yields
            // default(T).
            Transform childTransform = transform.FindChild(_path);
            if (childTransform == null)
                return default(T);

            return childTransform.GetComponent<T>();
        }
    }
}
