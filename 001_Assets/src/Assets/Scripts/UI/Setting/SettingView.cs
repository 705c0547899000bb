/*
 * Settings screen with two toggle groups: weapon line (TogA turns it on, any other toggle turns it
 * off) and operation type (TogA, TogB and TogC give 0, 1 and 2). Each toggle's change event passes
 * its own GameObject and new state to a handler. The handler dims that toggle's label when it is
 * off and, when it is on, writes the choice into SettingDataMgr. The Back button hides this view
 * and shows the main view.
 */
using System;
using System.Collections.Generic;
using lib.config;
using lib.exportConfig;
using lib.singleton;
using Lib.Define;
using lib.Manager;
using lib.utils;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component;

namespace Assets.Scripts.UI.Setting
{
    public class SettingView : AbsMainUI 
    {
        private Button m_btnBack;
        private List<Toggle> m_listTogsWeapon;
        private List<Toggle> m_listTogsOpera;

        /// <summary>
        /// Keyed by toggle object name, which the handlers read from transform.name; renaming a
        /// toggle object makes the dictionary lookup throw.
        /// </summary>
        private Dictionary<string, Text> m_dicTxtWeapon;
        private Dictionary<string, Text> m_dicTxtOpera;

        #region 构造函数
        public SettingView()
            : base(UIID.UI_Setting)
        {
        }
        /// <summary>
        /// Builds the view around an existing GameObject instead of loading it by UI id.
        /// </summary>
        public SettingView(GameObject _obj)
            : base(_obj)
        {
        }
        #endregion
        protected override void InitGameObject()
        {
            m_btnBack = m_obj.transform.FindChild("BtnBack").GetComponent<Button>();
            m_btnBack.onClick.AddListener(OnClickBack);

            Transform trans = m_obj.transform.FindChild("TogsWeapon");
            m_listTogsWeapon = new List<Toggle>()
            {
                trans.FindChild("TogA").GetComponent<Toggle>(),
                trans.FindChild("TogB").GetComponent<Toggle>(),
            };
            m_dicTxtWeapon = new Dictionary<string, Text>()
            {
                {"TogA", trans.FindChild("TogA/ImgOn/Txt").GetComponent<Text>()},
                {"TogB", trans.FindChild("TogB/ImgOn/Txt").GetComponent<Text>()},
            };

            trans = m_obj.transform.FindChild("TogsOpera");
            m_listTogsOpera = new List<Toggle>()
            {
                trans.FindChild("TogA").GetComponent<Toggle>(),
                trans.FindChild("TogB").GetComponent<Toggle>(),
                trans.FindChild("TogC").GetComponent<Toggle>(),
            };
            m_dicTxtOpera = new Dictionary<string, Text>()
            {
                {"TogA", trans.FindChild("TogA/ImgOn/Txt").GetComponent<Text>()},
                {"TogB", trans.FindChild("TogB/ImgOn/Txt").GetComponent<Text>()},
                {"TogC", trans.FindChild("TogC/ImgOn/Txt").GetComponent<Text>()},
            };

            // Only value changes are listened to, so a toggle's starting state is not written to
            // SettingDataMgr until a toggle changes.
            for (int i = m_listTogsWeapon.Count - 1; i >= 0; i--)
            {
                AddToggleChangeEvent(m_listTogsWeapon[i], ToggleChangeWeapon);
            }

            for (int i = m_listTogsOpera.Count - 1; i >= 0; i--)
            {
                AddToggleChangeEvent(m_listTogsOpera[i], ToggleChangeOpera);
            }
        }

        private void OnClickBack()
        {
            Hide();
            UIManager.instance.ShowMainUI(UIID.UI_MainView);
        }

        private void ToggleChangeWeapon(GameObject _go, bool _isOn)
        {
            // Keeps the label's RGB and sets only alpha: 1 when on, 0.3 when off.
            m_dicTxtWeapon[_go.transform.name].color = new Color(m_dicTxtWeapon[_go.transform.name].color.r, m_dicTxtWeapon[_go.transform.name].color.g, m_dicTxtWeapon[_go.transform.name].color.b , _isOn ? 1 : 0.3f);
            if (_isOn)
            {
                switch (_go.transform.name)
                {
                    case "TogA" :
                    {
                        Singleton<SettingDataMgr>.instance.openWeaponLine = true;
                        break;
                    }
                    // Any weapon toggle other than TogA, in practice TogB, turns the weapon line
                    // off.
                    default:
                        {
                            Singleton<SettingDataMgr>.instance.openWeaponLine = false;
                            break;
                        }
                }
            }
        }
        private void ToggleChangeOpera(GameObject _go, bool _isOn)
        {
            m_dicTxtOpera[_go.transform.name].color = new Color(m_dicTxtOpera[_go.transform.name].color.r, m_dicTxtOpera[_go.transform.name].color.g, m_dicTxtOpera[_go.transform.name].color.b, _isOn ? 1 : 0.3f);
            if (_isOn)
            {
                switch (_go.transform.name)
                {
                    case "TogA":
                        {
                            Singleton<SettingDataMgr>.instance.operaType = 0;
                            break;
                        }
                    case "TogB":
                        {
                            Singleton<SettingDataMgr>.instance.operaType = 1;
                            break;
                        }
                    case "TogC":
                        {
                            Singleton<SettingDataMgr>.instance.operaType = 2;
                            break;
                        }
                    // An unknown toggle name leaves the operation type unchanged.
                    default:
                        {
                            break;
                        }
                }
            }
        }

        private void AddToggleChangeEvent(Toggle tog, System.Action<GameObject, bool> handler)
        {
            // The lambda captures tog so the handler receives that toggle's GameObject; a null
            // handler is skipped.
            tog.onValueChanged.AddListener((bool isOn) =>
            {
                if (handler != null)
                    handler(tog.gameObject, isOn);
            });
        }
    }
}
