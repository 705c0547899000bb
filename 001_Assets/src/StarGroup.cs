/*
 * Drives a fixed row of five star indicators, found under a parent as children named with a prefix
 * followed by the numbers 1 to 5. One constructor shows each star by toggling its On and Off
 * children. The other swaps a single Image's sprite between two names through UISpriteItem, and
 * m_changeImg records which mode was built. SetStar(int) clamps the count and lights stars from
 * the start, or from the end when isBack is set. AddClickListener forwards button clicks as
 * 1-based star numbers.
 */
using UnityEngine;
using UnityEngine.UI;
using lib.sprite;
using System.Collections.Generic;
using lib.callback;

public class StarGroup
{
    private string m_imgOn;
    private string m_imgOff;
    private bool m_changeImg;
    private GameObject m_parent;
    public bool isBack;
    public StarGroup(GameObject _parent) : this(_parent, "Star")
    {
    }

    Callback<int> m_clickCallback;
    bool m_hasClickListner;
    /// <summary>
    /// Stores or replaces the callback on every call, but wires button listeners only on the first
    /// call, so repeated calls add no duplicate handlers. Stars without a Button are skipped. The
    /// index is copied on each iteration, so each lambda keeps its own 1-based number.
    /// </summary>
    public void AddClickListener(Callback<int> _clickCallback)
    {
        m_clickCallback = _clickCallback;
        if (!m_hasClickListner)
        {
            m_hasClickListner = true;
            for (int i = 0; i < m_starList.Count; ++i)
            {
                Button btn = m_starList[i].gameObject.GetComponent<Button>();
                if (btn != null)
                {
                    int _index = i + 1;
                    btn.onClick.AddListener(() => OnClick(_index));
                }
            }
        }
    }

    public void OnClick(int _index)
    {
        if (m_clickCallback == null)
        {
            return;
        }
        m_clickCallback.Invoke(_index);
    }
    List<GameObject> m_starList = new List<GameObject>();

    List<GameObject> m_onList = new List<GameObject>();
    List<GameObject> m_offList = new List<GameObject>();

    List<UISpriteItem> m_imgList = new List<UISpriteItem>();
    /// <summary>
    /// Each numbered star must have both Off and On children; a missing one makes FindChild return
    /// null, and the .gameObject access then throws.
    /// </summary>
    public StarGroup(GameObject _parent, string _starName)
    {
        m_parent = _parent;

        m_changeImg = false;
        for (int i = 0; i < 5; ++i)
        {
            m_starList.Add(_parent.transform.FindChild(_starName + (i + 1)).gameObject);
        
            m_offList.Add(m_starList[i].transform.FindChild("Off").gameObject);
            m_onList.Add(m_starList[i].transform.FindChild("On").gameObject);
        }
    }

    public StarGroup(GameObject _parent, string _starName, string _onImg, string _offImg)
    {
        m_parent = _parent;
        m_imgOn = _onImg;
        m_imgOff = _offImg;
        m_changeImg = true;
        for (int i = 0; i < 5; ++i)
        {
            m_starList.Add(_parent.transform.FindChild(_starName + (i + 1)).gameObject);
            m_imgList.Add(new UISpriteItem(m_starList[i].GetComponent<Image>()));
        }
    }

    public void SetStar(int _star)
    {
        if (_star > 5)
        {
            _star = 5;
        }
        if (_star < 0)
        {
            _star = 0;
        }
        for (int i = 0; i < m_starList.Count; ++i)
        {
            if (!isBack)
            {
                if (i < _star)
                {
                    SetStar(i, true);
                }
                else
                {
                    SetStar(i, false);
                }
            }
            else
            {
                // Back-fill lights the last _star entries: with 5 stars and _star 2, indices 3 and
                // 4 are on.
                if (i >= m_starList.Count - _star)
                {
                    SetStar(i, true);
                }
                else
                {
                    SetStar(i, false);
                }
            }
        }
    }

    void SetStar(int _index, bool _on)
    {
        if (!m_changeImg)
        {
            if (_on)
            {
                m_onList[_index].SetActive(true);
                m_offList[_index].SetActive(false);
            }
            else
            {
                m_onList[_index].SetActive(false);
                m_offList[_index].SetActive(true);
            }
        }
        else
        {
            if (_on)
            {
                m_imgList[_index].SetSprite(m_imgOn);
            }
            else
            {
                m_imgList[_index].SetSprite(m_imgOff);
            }
        }
    }

    public GameObject gameObject
    {
        get
        {
            return m_parent;
        }
    }
}
