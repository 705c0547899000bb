/*
 * Runs one on-screen queue of HintTextItem lines, pulling texts from a HintTextSequence and adding
 * a new line only while fewer than two are visible. Each Update tells every item whether it has a
 * visible predecessor and a follower, then advances it. Destroyed items are removed after the
 * loop, so the list is not changed during iteration.
 */
using Assets.Scripts.UI.Game;
using Assets.Lib.Fight.Manager;
using System.Collections.Generic;
using UnityEngine;

public class HintSequence
{

    public GameObject mObj;
    private HintTextSequence mSequence;
    private List<HintTextItem> mHintItemList = new List<HintTextItem>();

    public HintSequence(GameObject _obj,HintTextSequence _sequence) {
        mObj = _obj;
        mSequence = _sequence;
    }

    public void ClearAll()
    {
        for (int i = 0; i < mHintItemList.Count; i++)
        {
            mHintItemList[i].Destroy();
        }
        mHintItemList.Clear();
    }

    public void Update()
    {
        List<HintTextItem> _needRemove = new List<HintTextItem>();
        int _needHint = 0;
        for (int i = 0; i < this.mHintItemList.Count; i++)
        {
            // _needHint counts the visible items seen so far, so only the first visible item is
            // told it has no predecessor.
            if (_needHint > 0)
            {
                this.mHintItemList[i].SetHasPre(true);
            }
            else
            {
                this.mHintItemList[i].SetHasPre(false);
            }

            if (i != (this.mHintItemList.Count - 1))
            {
                this.mHintItemList[i].SetHasNext(true);
            }
            else if (mSequence.nextHintCount > 0)
            {
                this.mHintItemList[i].SetHasNext(true);
            }
            else
            {
                this.mHintItemList[i].SetHasNext(false);
            }
            this.mHintItemList[i].Update();

            if (this.mHintItemList[i].isAppear)
            {
                _needHint++;
            }
            if (this.mHintItemList[i].isDestroy)
            {
                _needRemove.Add(this.mHintItemList[i]);
            }
        }

        foreach (HintTextItem item in _needRemove)
        {
            item.Destroy();
            this.mHintItemList.Remove(item);
        }

        // With fewer than two visible items, at most one new line is added per frame.
        if (_needHint < (2 ))
        {
            if (mSequence.nextHintCount > 0)
            {
                string _text = mSequence.GetNextHintText();
                if (!string.IsNullOrEmpty(_text))
                {
                    HintTextItem hintTextItem = ObjectPool.GetObject<HintTextItem>();
                    hintTextItem.SetSequence(mSequence);
                    hintTextItem.SetParent(mObj);
                    hintTextItem.SetText(_text);
                    this.mHintItemList.Add(hintTextItem);
                    // The new line is updated at once so its first position and alpha are set in
                    // this same frame.
                    hintTextItem.Update();
                }
            }
        }
    }

}
