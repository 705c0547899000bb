/*
 * Records a match for replay: OnGameStart stores the opening message and builds a timestamped
 * name, PushFrame appends each frame, and OnGameEnd serializes the record to a .proto file in a
 * fixed directory. All three do nothing while a record is being played back.
 */
using System;
using com.msg;
using System.IO;
using lib.utils;

namespace Lib.Fight.Data
{
	public class GameRecordData
	{
		public static float Speed = 3;

		public static bool IsPlayRecord = false;

		static RecordData mData = new RecordData();
		static string mName = string.Empty;

		public static void OnGameStart (MsgCombatOnline_SC _msg)
		{
			if (IsPlayRecord) {
				return;
			}
			
			mData = new RecordData();
			mData.CombatOnline = _msg;

			DateTime dt = DateTime.Now;

			// Name parts are joined without zero padding.
			mName = "Record_" + dt.Year + "_" + dt.Month + "_" + dt.Day + "-" + dt.Hour + "_" + dt.Minute + "_" + dt.Second;
		}

		public static void PushFrame (CombatFrameInfo _frameInfo)
		{
			if (IsPlayRecord) {
				return;
			}

			if (mData == null) {
				return;
			}
		
			mData.Frames.Add (_frameInfo);
		}

		public static void OnGameEnd ()
		{
			if (IsPlayRecord) {
				return;
			}
			
			if (mData == null) {
				return;
			}
			
			string recordDirectory = "C:/GameRecord";
			if (!Directory.Exists (recordDirectory)) {
				try{
					Directory.CreateDirectory (recordDirectory);
				}catch(Exception) {
						
				}
			}
				
			// Directory creation errors are swallowed above, so any failure surfaces here. Without
			// OnGameStart, the empty initial record is written under an empty name.
			File.WriteAllBytes(recordDirectory + "/" + mName + ".proto", ProtoUtils.Serialize (mData));
		}
	}
}
