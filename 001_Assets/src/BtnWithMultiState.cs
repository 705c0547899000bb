/*
 * Switches a button between a normal and a disabled look by activating one of two child objects,
 * and forwards clicks to an optional callback with the button itself.
 */
using lib.callback;
using lib.sprite;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 多状态按钮
/// </summary>
public class BtnWithMultiState : MonoBehaviour {
	Button m_btn;

    public GameObject stateNormal;

    public GameObject stateDisable;



    bool m_enabled;
    

    public Callback<BtnWithMultiState> onClick;

    void Awake()
    {
        m_btn = GetComponent<Button>();
        stateNormal.SetActive(true);
        stateDisable.SetActive(false);
        m_enabled = true;

        m_btn.onClick.AddListener(OnClick);

    }

    public void SetBtnEnabled(bool _value)
    {
        if (m_enabled != _value)
	        m_enabled = _value;

        // Only the two look objects change; the Button component is left as it is, so clicks keep
        // reaching OnClick.
        if (m_enabled)
        {
            stateNormal.SetActive(true);
            stateDisable.SetActive(false);
        }
        else
        {
            stateNormal.SetActive(false);
            stateDisable.SetActive(true);
        }
    }


    void OnClick()
    {
        if (onClick != null)
        {
            onClick.Invoke(this);
        }
    }
}
