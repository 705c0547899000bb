/*
 * Builds toggle boxes from numbered children of a parent, keeps one on/off flag per box in a list
 * and swaps each box's image between an on and an off sprite name; the constructor paints every
 * box from the list, which starts empty so all show off, and wires each button to flip its own
 * flag.
 */
using System;
using lib.callback;
using lib.sprite;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CheckBoxGroup
{
    //========================================================================================

    #region 逻辑变量

    string m_imgOn;
    string m_imgOff;
    bool m_changeImg = false;
    GameObject m_parent;

    private List<GameObject> m_starList = new List<GameObject>();
    private List<Button> m_boxList = new List<Button>();
    private List<UISpriteItem> m_imageList = new List<UISpriteItem>();
    private List<Text> m_textList = new List<Text>();
    private List<bool> m_stateList = new List<bool>();


    #endregion

    public CheckBoxGroup(GameObject _parent, string _itemPath, string _btnPath, string _imgPath,string _imgOn,string _imgOff)
	{
	    m_parent = _parent;
        m_imgOn = _imgOn;
        m_imgOff = _imgOff;

	    int i = 1;
        while (true)
	    {
            // Children are looked up as _itemPath followed by 1, 2, 3 and so on; the first missing
            // number ends the scan, so a gap hides later items.
            Transform item = _parent.transform.FindChild(_itemPath + i);
            if (item == null)
                break;

	        //btnpath 为空 说明按钮就是 单一对象， 而不是 包着的子类
            if(!string.IsNullOrEmpty(_btnPath))
                m_boxList.Add(item.FindChild(_btnPath).GetComponent<Button>());
            else
                m_boxList.Add(item.GetComponent<Button>());

            m_textList.Add(item.transform.FindChild("Text").GetComponent<Text>());

            if(string.IsNullOrEmpty(_imgPath))
                m_imageList.Add(new UISpriteItem(item.GetComponent<Image>()));
            else
                m_imageList.Add(new UISpriteItem(item.FindChild(_imgPath).GetComponent<Image>()));
            i++;
	    }

        SetBoxState();


        for (int j = 0; j < m_boxList.Count; j ++)
	    {
            // A fresh copy per pass gives each listener its own index; capturing j itself would
            // hand every listener the final loop value.
            int itemID = j;
            m_boxList[j].onClick.AddListener(() => { OnClick(itemID); });
	    }
	}

    //如果有小文本需要用到这个设置名称
    //注意： 这方法要在checkgroup 构造函数后（list有值）才能使用
    public void SetTextList(List<string> _list)
    {
        // Indexes _list by box count, so it must hold at least one string per box.
        for (int i = 0; i < m_textList.Count; i++)
            m_textList[i].text = _list[i];
    }


    void OnClick(int _item)
    {
        SetState(_item, !GetState(_item));

        SetBoxState(_item,GetState(_item));
    }

    //========================================================================================

    #region 外部接口
    //设置状态
    public void SetState(List<bool> _stateList)
    {
        // Replaces the list by reference without repainting, so images keep their current sprite
        // until that box is clicked, and clicks then write into the caller's list.
        m_stateList = _stateList;
    }

    //根据list 状态设置
    private void SetBoxState()
    {
        for(int i  = 0; i<m_imageList.Count; i ++ )
           SetBoxState(i,GetState(i));

    }

    private void SetBoxState(int _index, bool _isOn)
    {
        if (_isOn)
            m_imageList[_index].SetSprite(m_imgOn);
        else
            m_imageList[_index].SetSprite(m_imgOff);
    }

    //得到某个按钮的状态
    private bool GetState(int _index)
    {
        // Indices past the end count as off, so a short or empty list is valid.
        if (m_stateList.Count <= _index)
            return false;

        return m_stateList[_index];
    }


    //设置某个按钮的状态
    private void SetState(int _index, bool _state)
    {
        // Pads with false up to the index, e.g. setting index 3 on a two-entry list adds two
        // entries first.
        while (m_stateList.Count <= _index)
        {
            m_stateList.Add(false);
        }
        m_stateList[_index] = _state;
    }

    //得到 选中的 按钮们， false :未选择  true:选中（用于多选按钮组）
    public List<int> GetSelectedList()
    {
        List<int> list = new List<int>();
        // E.g. flags false, true, true give [1, 2].
        for (int i = 0; i < m_stateList.Count; i++)
        {
            if (m_stateList[i])
                list.Add(i);
        }
        return list;
    }
    #endregion


}
