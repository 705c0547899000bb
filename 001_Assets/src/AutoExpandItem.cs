/*
 * Grows and shrinks this element's height in fixed steps as an InputField's text changes: edits
 * only raise a flag, and Update checks it once per frame, counting steps up to expandMaxTime and
 * resizing through ResizeAll.
 */
using UnityEngine;

using UnityEngine.UI;
public class AutoExpandItem : MonoBehaviour
{

	public InputField baseText;//输入框
	
	public float expandMaxTime; //最大倍数
	
	public float expandHeight; //每次伸展的长度
	
	UnityEngine.UI.Text m_inputText;

	

	int m_expendTime; //当前放大倍数
	float m_textOrigionHeight; //原始textsDE长度（inputfield）
	
	float m_origionHeight;//原始长度（背景boxCollider）
	


	RectTransform m_textRect;
	RectTransform m_curRect;


	bool m_checkNeedExpand = false;

	

	void Awake()
	{
		baseText.onValueChange.AddListener(OnValueChanged);

		m_textRect = baseText.GetComponent<RectTransform>();
        m_textOrigionHeight =  m_textRect.rect.height;

        m_curRect = GetComponent<RectTransform>();
        m_origionHeight = m_curRect.sizeDelta.y;

		m_inputText = baseText.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>();
		
	


			TouchScreenKeyboard.hideInput = true;
	}
	

	
    void Update()
    {

		
		if (m_checkNeedExpand)
		{
			
			m_checkNeedExpand = false;
			
            if(string.IsNullOrEmpty(m_inputText.text))
            {
                m_expendTime = 0;
                ResizeAll();
            }
            
           
			// Shrinks one step once the text fits two steps below the current count, e.g. original
			// height 40, step 30, three steps: threshold 70, so a preferred height of 60 drops to
			// two steps.
			if (m_inputText.preferredHeight < m_textOrigionHeight + expandHeight * (m_expendTime - 2)  && m_expendTime >= 1)
			{
				Debug.Log("减小长度！！");

				
				m_expendTime--;
                ResizeAll();
			}
			
			
			// Grows one step whenever the visible child Text length differs from the field's full
			// text.
			if (m_expendTime < expandMaxTime && baseText.text.Length != m_inputText.text.Length)
			{
				Debug.Log("增加长度！！");

				
				m_expendTime++;
                ResizeAll();
			}
			

		}
    }

	void OnValueChanged(string _newStr)
	{
		m_checkNeedExpand = true;
	}
	
	void ResizeAll()
	{
         RectTransform rect= this.transform.GetComponent<RectTransform>();
         // Width delta is zero so width follows the anchors; height is original plus steps times
         // expandHeight, e.g. 100 + 2 × 30 = 160.
         rect.sizeDelta = new Vector2(0, m_origionHeight + m_expendTime * expandHeight);
	}
}
