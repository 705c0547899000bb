/*
 * Resizes a frame object to fit its child Text; SetMaxWidth and SetPadding must be called before
 * SetText, which does the sizing, and Show and Hide toggle the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalkItem
{
    GameObject m_obj;
    Text m_text;

    RectTransform m_frameRect;

    float m_maxWidth;
    Vector2 m_padding;

    public TalkItem(GameObject _obj)
    {
        m_obj = _obj;
        m_text = m_obj.transform.FindChild("Text").GetComponent<Text>();
        m_frameRect = m_obj.GetComponent<RectTransform>();
    }

    public void SetMaxWidth(float _maxWidth)
    {
        m_maxWidth = _maxWidth;
    }

    public void SetPadding(Vector2 _rect)
    {
        m_padding = _rect;
    }
    public void SetText(string _text)
    {
        m_text.text = _text;
        // Width is min(preferredWidth + padding.x, maxWidth) + padding.x. For example, text 100
        // wide with padding 10 and max 200 gives 120; with maxWidth left at 0 the width is just
        // padding.x.
        float textWidth = m_text.preferredWidth + m_padding.x;
        if (textWidth > m_maxWidth)
            textWidth = m_maxWidth;

        m_frameRect.sizeDelta = new Vector2(textWidth + m_padding.x, m_frameRect.sizeDelta.y);

        float textHeight = m_text.preferredHeight + m_padding.y;
        m_frameRect.sizeDelta = new Vector2(m_frameRect.sizeDelta.x, textHeight);
    }

    public void Show()
    {
        m_obj.SetActive(true);
    }

    public void Hide()
    {
        m_obj.SetActive(false);
    }
}
