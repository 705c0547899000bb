/*
 * Applies preset color and size from FontStyleUtil to the Text on the same GameObject when it
 * wakes, and lets callers change color, size or font later through properties. Each setter returns
 * early when the value is unchanged, and it only pushes the value to the Text once one has been
 * found; otherwise it just stores it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
public class TextStyleSetting: MonoBehaviour {
	[FormerlySerializedAs("textColor")]
	[SerializeField] private FontColor mFontColor; 
	[FormerlySerializedAs("textSize")]
	[SerializeField] private FontSize mFontSize;
	[FormerlySerializedAs("textFont")]
	[SerializeField]private Font mFont;//字体

	private bool mFontStyleChange; 
	private Text mText; 
	private void Awake(){
		Init (); 
	}
	
	private void Init(){
		mText = gameObject.GetComponent<Text>();
		if(mText != null)
		{
			SetFontSize();
			SetColor();
		}
	}
	/// <summary>
	/// 字色
	/// </summary>
	public FontColor textColor{
		set 
		{
			if(mFontColor == value)
			{
				return
;			}
			mFontColor = value;
			if(mText != null)
			{
				mText.color = FontStyleUtil.GetFontColor(mFontColor); 
			}
		}
		get 
		{
			return mFontColor;
		}
	}

	/// <summary>
	/// 字号大小
	/// </summary>
	public FontSize textSize{
		set {
			if(mFontSize == value)
			{
				return;
			}
			mFontSize = value;
			if(mText != null)
			{
				mText.fontSize = FontStyleUtil.GetFontSize(mFontSize);
			}
			
		}
		get 
		{
			return mFontSize;
		}
	}

	public Font textFont
	{
		set
		{
			if(mFont == value)
			{
				return;
			}
			mFont = value;
			if (mText != null)
			{
				mText.font = mFont;
			}
		}
		get
		{
			return mFont;
		}
	}
	
	/// <summary>
	/// 设置文字大小
	/// </summary>
	public void SetFontSize()
	{
		if(mText == null)
		{
			Init();
		}
		// FontSize.Null means no preset, so the Text keeps its own size; SetColor treats
		// FontColor.Null the same way.
		if(mFontSize != FontSize.Null)
		{
			mText.fontSize = FontStyleUtil.GetFontSize(mFontSize);
		}
	}

	public void SetColor()
	{
		if(mText == null)
		{
			Init();
		}
		if(mFontColor != FontColor.Null)
		{
			mText.color = FontStyleUtil.GetFontColor(mFontColor);
		}
	}
}
