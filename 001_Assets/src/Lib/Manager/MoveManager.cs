/*
 * Holds movement data in pairs: a logic MoveData and a display MoveData are added together and
 * kept at the same index in two lists. Logic frames advance only the logic list, and display
 * frames only the display list, each with its delta passed through GlobalDefine.ChangeSpeedTime.
 * ResetDisplayDatas copies each logic entry into its display partner by index.
 */
using lib.Data;
using lib.singleton;
using System;
using System.Collections.Generic;
using UnityEngine;
using WELDAREX.UI.Component.Data;

namespace lib.Manager
{
    public class MoveManager : Singleton<MoveManager>, ITick
    {
        private List<MoveData> m_logicDatas = new List<MoveData>();

        private List<MoveData> m_displayDatas = new List<MoveData>();

        public void OnLogicFrame(int _deltaTime)
        {
            _deltaTime = Lib.Define.GlobalDefine.ChangeSpeedTime(_deltaTime);
            for (int i = 0; i < this.m_logicDatas.Count; i++)
            {
                this.m_logicDatas[i].Update(_deltaTime);
            }
        }

        public void ResetDisplayDatas()
        {
            for (int i = 0; i < this.m_displayDatas.Count; i++)
            {
                // Relies on the pairing by index; lists out of step would reset a display entry
                // from the wrong logic entry.
                this.m_displayDatas[i].ResetData(this.m_logicDatas[i]);
            }
        }

        public void OnDisplayFrame(int _deltaTime)
        {
            _deltaTime = Lib.Define.GlobalDefine.ChangeSpeedTime(_deltaTime);
            for (int i = 0; i < this.m_displayDatas.Count; i++)
            {
                this.m_displayDatas[i].Update(_deltaTime);
            }
        }

        public void OnDisplayFrameEnd()
        {
        }

        public void OnNatureFrame(int _deltaTime)
        {
        }

        public void AddMoveData(MoveData _logicMoveData, MoveData _displayMoveData)
        {
            // The pair is still added after a count mismatch is logged.
            if (this.m_logicDatas.Count != this.m_displayDatas.Count)
            {
                Debug.LogError("MoveManager :: LogicMove.Count != DisplayMove.Count");
            }

            this.m_logicDatas.Add(_logicMoveData);
            this.m_displayDatas.Add(_displayMoveData);
        }

        public void RemoveMoveData(MoveData _logicMoveData, MoveData _displayMoveData)
        {
            int _logicIndex = this.m_logicDatas.IndexOf(_logicMoveData);
            int _displayIndex = this.m_displayDatas.IndexOf(_displayMoveData);
            // The indexes are compared only for the log; each list then removes at its own index,
            // and an item not found gives -1, which RemoveAt rejects with an exception.
            if (_logicIndex != _displayIndex)
            {
                Debug.LogError("MoveManager :: LogicIndex != DisplayIndex");
            }

            this.m_logicDatas.RemoveAt(_logicIndex);
            this.m_displayDatas.RemoveAt(_displayIndex);
        }
    }
}
