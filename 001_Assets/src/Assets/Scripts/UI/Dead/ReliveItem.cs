/*
 * Wraps a relive button and its countdown text: SetCountDown shows one or the other by percentage,
 * and clicks go to the single callback set with SetClickCallback.
 */
using lib.callback;
using UnityEngine.UI;
using UnityEngine;

namespace Assets.Scripts.UI.Dead
{
	/// <summary>
	/// 复活按钮，含有倒计时
	/// </summary>
	public class ReliveItem
	{
		Button mBtnRelive;
		GameObject mCountDown;
		Text mCountDownText;
		Callback mCallback;
		public ReliveItem(GameObject _obj)
		{
			mBtnRelive = _obj.transform.FindChild("BtnRelive").GetComponent<Button>();
			mCountDown = _obj.transform.FindChild("CountDown").gameObject;
			mCountDownText = mCountDown.transform.FindChild("Text").GetComponent<Text>();
			mBtnRelive.onClick.AddListener(OnClick);
		}

		/// <summary>
		/// 设置倒计时百分比
		/// </summary>
		public void SetCountDown(float _percent)
		{
			// At 100 or more the countdown hides and the button appears; below that the percentage
			// is shown with no decimals, e.g. 49.6 as 50.
			if (_percent >= 100f)
			{
				mCountDown.gameObject.SetActive(false);
				mBtnRelive.gameObject.SetActive(true);
			}
			else
			{
				mCountDown.gameObject.SetActive(true); ;
				mBtnRelive.gameObject.SetActive(false);
				mCountDownText.text = "恢复中 " + _percent.ToString("F0") + "%";
			}
		}

		public void SetClickCallback(Callback _callback)
		{
			mCallback = _callback;
		}

		void OnClick()
		{
			if (mCallback != null)
			{
				mCallback();
			}
		}
	}
}
