/*
 * Drives a fill Image on a child named Fill and, if present, slides a child named RunningItem
 * along with the fill level.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar
{
    GameObject m_obj;
    Image m_image;

	RectTransform m_runningItemTrans;

    public ProgressBar(GameObject _obj)
    {
        m_obj = _obj;

        m_image = m_obj.transform.FindChild("Fill").GetComponent<Image>();

		if(m_obj.transform.FindChild("RunningItem")!=null)
			m_runningItemTrans = m_obj.transform.FindChild("RunningItem").GetComponent<RectTransform>();
    }

    public void SetProgress(float _progress)
    {
        // Progress is clamped to 0..1 before use, so 1.4 shows as full.
        if (_progress > 1.0f)
        {
            _progress = 1.0f;
        }

        if (_progress < 0.0f)
        {
            _progress = 0.0f;
        }

	
		m_image.fillAmount = _progress;
		if(m_runningItemTrans!=null)
		{
            // Both horizontal anchors sit at the progress fraction of the parent's width; vertical
            // anchors stay as they were.
            m_runningItemTrans.anchorMin = new Vector2(_progress, m_runningItemTrans.anchorMin.y);
            m_runningItemTrans.anchorMax = new Vector2(_progress, m_runningItemTrans.anchorMax.y);
		}

    }

    public void SetProgressPercent(int _progress)
    {
        // Divides by 100.0f so integer percents give fractions, e.g. 75 becomes 0.75.
        SetProgress(_progress / 100.0f);
    }
}
