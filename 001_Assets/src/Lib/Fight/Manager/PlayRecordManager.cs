/*
 * Replays a saved match. It deserializes a RecordData file from a fixed folder through ProtoUtils,
 * starts the match and game from its CombatOnline data, then queues every recorded frame into
 * GameLogic in order.
 */
using UnityEngine;
using System.IO;
using com.msg;
using lib.utils;
using lib.singleton;
using lib.Manager;
using MatchModule;

namespace Lib.Fight.Manager
{
    public class PlayRecordManager:Singleton<PlayRecordManager>
    {
        RecordData mData;
		public void Play(string _fileName)
		{
			//回放开始
			string _path = @"C:/GameRecord/" + _fileName;
			if (!File.Exists(_path))
			{
				// A missing file leaves the playback flag unset and starts nothing.
				return;
			}
			// PlayerManager.AddPlayer reads this flag to mark the local player as not self during
			// playback.
			Lib.Fight.Data.GameRecordData.IsPlayRecord = true;
			using (Stream m_stream = File.Open(_path, FileMode.Open))
			{
				mData = ProtoUtils.Deserialize(typeof (RecordData), m_stream) as RecordData;
			}

			MatchLogic.instance.OnRecordStart(mData.CombatOnline);
			GameControl.instance.OnGameStart();
			for (int i = 0; i < mData.Frames.Count; i++)
			{
				OnCombatFrameInfo(mData.Frames[i]);
			}
		}

        void OnCombatFrameInfo(object objMsg)
        {
            CombatFrameInfo _content = objMsg as CombatFrameInfo;
            GameLogic.instance.PushFrameAction(_content);
        }
    }
}
