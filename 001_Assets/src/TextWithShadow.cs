/*
 * Keeps a main Text and a shadow Text showing the same string and alpha. Both are found as
 * children named "Text" and "TextShadow" in Awake, so no member may be used before Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;
public class TextWithShadow : MonoBehaviour {
	private Text m_text;
	private Text m_shadow;
	void Awake () {
		m_text = transform.FindChild("Text").GetComponent<Text>();
		m_shadow = transform.FindChild("TextShadow").GetComponent<Text>();
	}

	/// <summary>
	/// 让控件的宽度等于控件内容的宽度
	/// </summary>
	public void SetToRestrictWidth()
	{
		var rect = GetComponent<RectTransform>();
		// Only the width changes and the height is kept; the width follows the main text's
		// preferred width, not the shadow's.
		rect.sizeDelta = new Vector2(m_text.preferredWidth, rect.sizeDelta.y);
	}
	
	/// <summary>
	/// 获取控件的宽度
	/// </summary>
	public float width
	{
		get 
		{
			var rect = GetComponent<RectTransform>();
			return rect.rect.width;
		}
	}

	/// <summary>
	/// 文本控件的文本内容
	/// </summary>
	public string text
	{
		set 
		{ 
			// Null and empty input both clear the two labels to "".
			if (!string.IsNullOrEmpty(value)) 
			{
				m_text.text = value;
				m_shadow.text = value;
			}
			else 
			{
				m_text.text = "";
				m_shadow.text = "";
			}
		}
		get { return m_text.text; }
	}

	/// <summary>
	/// 设置文本的透明度
	/// </summary>
	/// <param name="_alpha">Alpha.</param>
	public void SetAlpha(float _alpha)
	{
		m_text.color = new Color(m_text.color.r,m_text.color.g,m_text.color.b,_alpha);
		m_shadow.color = new Color(m_shadow.color.r,m_shadow.color.g,m_shadow.color.b,_alpha);
	}
}
