/*
 * Shows modal hints. HintManager is a singleton that stores the text, style, button labels and the
 * two callbacks from the latest ShowHint call, and then adds the HintWindow UI. HintWindow reads
 * that state back in RealDisplay to lay out its text and buttons. Its button handlers remove the
 * window and then run the matching stored callback. Only one set of hint state exists, so a second
 * ShowHint call before the first hint closes replaces its text and callbacks.
 */
using Assets.Scripts.UI;
using lib.callback;
using lib.singleton;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI;

/// <summary>
/// Chooses which buttons the window shows: both buttons, confirm only, or none.
/// </summary>
public enum HintStyle
{
    ConfirmCancel,
    OK,
    None,
}

public class HintManager : Singleton<HintManager>
{
    public string content { get; set; }
    public HintStyle style { get; set; }

    public string confirmBtn { get; set; }
    public string cancelBtn { get; set; }

    Callback mConfirmCallback;
    Callback mCancelCallback;

    /// <summary>
    /// Empty label strings make HintWindow use its default button texts, and null callbacks mean
    /// the buttons only close the window.
    /// </summary>
    public void ShowHint(string _content, HintStyle _style = HintStyle.OK,
        Callback _confirmCallback = null, Callback _cancelCallback = null, string _confirm = "", string _cancel = "")
    {
        mConfirmCallback = _confirmCallback;
        mCancelCallback = _cancelCallback;

        content = _content;
        style = _style;

        confirmBtn = _confirm;
        cancelBtn = _cancel;

        // The state must be stored before the window is added, because HintWindow.RealDisplay
        // reads it from this singleton.
        UIManager.instance.AddNormalUI(UIDefine.HintWindow);
    }

    /// <summary>
    /// Does nothing when no confirm callback was given.
    /// </summary>
    public void OnConfirmCallback()
    {
        if (mConfirmCallback != null)
        {
            mConfirmCallback();
        }
    }

    public void OnCancelCallback()
    {
        if (mCancelCallback != null)
        {
            mCancelCallback();
        }
    }
}

public class HintWindow : AbsMainUI
{
    Text mText;
    Button mBtnConfirm;
    Button mBtnCancel;

    Text mConfirmText;
    Text mCancelText;

    RectTransform mCancelRect;
    RectTransform mConfirmRect;

    /// <summary>
    /// The text and confirm-button positions are captured once in InitGameObject so RealDisplay can
    /// restore them after the None and OK styles have moved them.
    /// </summary>
    Vector2 mOrigionTextPos;
    Vector2 mConfirmPos;

    public HintWindow()
        : base(UIDefine.HintWindow)
    {

    }

    protected override void InitGameObject()
    {
        mText = m_obj.transform.FindChild("Bg/Text").GetComponent<Text>();
        mOrigionTextPos = mText.rectTransform.anchoredPosition;
        mBtnConfirm = m_obj.transform.FindChild("Bg/ConfirmBtn").GetComponent<Button>();
        mBtnCancel = m_obj.transform.FindChild("Bg/CancelBtn").GetComponent<Button>();
        mConfirmText = mBtnConfirm.transform.FindChild("Text").GetComponent<Text>();
        mCancelText = mBtnCancel.transform.FindChild("Text").GetComponent<Text>();

        mBtnConfirm.onClick.AddListener(OnConfirm);
        mBtnCancel.onClick.AddListener(OnCancel);

        mCancelRect = mBtnCancel.GetComponent<RectTransform>();
        mConfirmRect = mBtnConfirm.GetComponent<RectTransform>();

        mConfirmPos = mConfirmRect.anchoredPosition;
    }

    void OnConfirm()
    {
        // The window is removed before the callback runs, so a hint that the callback opens stays shown.
        UIManager.instance.RemoveNormalUI(UIDefine.HintWindow);
        HintManager.instance.OnConfirmCallback();
    }

    void OnCancel()
    {
        // Same order as OnConfirm: the window is removed first, then the cancel callback runs.
        UIManager.instance.RemoveNormalUI(UIDefine.HintWindow);
        HintManager.instance.OnCancelCallback();
    }

    protected override void RealDisplay()
    {
        mText.text = HintManager.instance.content;
        // Reset on every display, because the None style moves the text to (0, 0) and a later hint
        // with buttons needs it back in place.
        mText.rectTransform.anchoredPosition = mOrigionTextPos;
        switch (HintManager.instance.style)
        {
            case HintStyle.ConfirmCancel:
                mBtnCancel.gameObject.SetActive(true);
                mBtnConfirm.gameObject.SetActive(true);
                mConfirmRect.anchoredPosition = mConfirmPos;
                break;
            case HintStyle.OK:
                mBtnCancel.gameObject.SetActive(false);
                mBtnConfirm.gameObject.SetActive(true);
                // The confirm-only layout keeps the original y position but moves the button to x
                // 0.
                mConfirmRect.anchoredPosition = new Vector3(0, mConfirmPos.y, 0);
                break;
            case HintStyle.None:
                mBtnCancel.gameObject.SetActive(false);
                mBtnConfirm.gameObject.SetActive(false);
                mText.rectTransform.anchoredPosition = new Vector2(0, 0);
                break;
        }

        // A null or empty label shows the fixed default text.
        if (string.IsNullOrEmpty(HintManager.instance.confirmBtn))
        {
            mConfirmText.text = "确定";
        }
        else
        {
            mConfirmText.text = HintManager.instance.confirmBtn;
        }

        if (string.IsNullOrEmpty(HintManager.instance.cancelBtn))
        {
            mCancelText.text = "取消";
        }
        else
        {
            mCancelText.text = HintManager.instance.cancelBtn;
        }

        // The base display runs only after the content and buttons have been set up.
        base.RealDisplay();
    }
}
