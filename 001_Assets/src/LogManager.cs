/*
 * Keeps one message per category and shows them all, one per line, in a UI Text. The constructor
 * hooks Unity's logMessageReceived, so every Unity log replaces the entry under its LogType name,
 * while ShowLog and ShowError set entries directly. Each change rebuilds the text, which stays
 * blank until SetHintText supplies a target.
 */
using System.Collections.Generic;
using UnityEngine;
using lib.singleton;
using lib.exportConfig;
using lib.config;
using UnityEngine.UI;


/// <summary>
/// 日志管理器
/// </summary>
public class LogManager : Singleton<LogManager>
{
    Text mText;
    //消息列表
    Dictionary<string, string> mTextDic = new Dictionary<string, string>();

    public LogManager()
    {
        Application.logMessageReceived += HandleLog;
    }
    /// <summary>
    /// 设置HintText
    /// </summary>
    /// <param name="_text"></param>
    public void SetHintText(Text _text)
    {
        mText = _text;
        ResetText();
    }
    /// <summary>
    /// 显示一条日志
    /// </summary>
    /// <param name="_log"></param>
    public void ShowLog(string _log,string _type = "")
    {
        // A null or empty category falls back to "default", so untyped messages overwrite each
        // other.
        if(string.IsNullOrEmpty(_type))
        {
            _type = "default";
        }
        if (mTextDic.ContainsKey(_type))
        {
            mTextDic[_type] = _log;
        }
        else
        {
            mTextDic.Add(_type, _log);
        }
        ResetText();
    }

    /// <summary>
    /// 显示错误信息
    /// </summary>
    /// <param name="_errorId"></param>
    public void ShowError(int _errorId)
    {
        var _errorConfig = Singleton<ConfigManager>.instance.GetConfigByKey<ErrorConfig>(ConfigIndex.Error, _errorId);
        if(_errorConfig != null)
        {
            ShowLog(_errorConfig.ErrorExplain, "Error");
            // This log comes back through HandleLog under the same "Error" key, so the displayed
            // line is replaced by the logged text.
            Debug.LogError("服务器错误：" + _errorConfig.ErrorExplain);
        }
        else
        {
            ShowLog("未知错误:"+ _errorId, "Error");
            Debug.LogError("未知错误："+_errorId);
        }
    }

    public void ClearAll()
    {
        mTextDic.Clear();
        ResetText();
    }

    private void ResetText()
    {
        // Without a Text nothing is drawn, but entries still accumulate.
        if(mText != null)
        {
            string _text = "";
            foreach(var kv in mTextDic)
            {
                _text += kv.Value + "\n";
            }
            mText.text = _text;
        }
    }

    void HandleLog(string _theLogString, string _theStackTrace, LogType _theLogType)
    {
        string logType = _theLogType.ToString();
        ShowLog(_theLogString, logType);
    }
}
