/*
 * Carries one player's rank entry as a protobuf-net message. Player id and rank number are
 * required, while combat id and combat time are optional. MsgCombatRank_CS sends a list of these,
 * and the type's message id is registered once in a static initializer.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"CombatPlayerRank")]
	public class CombatPlayerRank : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private int _rank_num;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rank_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rank_num
		{
			get { return _rank_num; }
			set { _rank_num = value; }
		}
		private int _combat_id;
		/// <summary>
		/// With IsRequired false and a default of 0, protobuf-net leaves this field out when it is
		/// 0. A reader that finds it absent leaves it at 0, so 0 and missing can't be told apart.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"combat_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int combat_id
		{
			get { return _combat_id; }
			set { _combat_id = value; }
		}
		private int _combat_time;
		/// <summary>
		/// Same optional rule as combat_id: a combat_time of 0 is never written.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"combat_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int combat_time
		{
			get { return _combat_time; }
			set { _combat_time = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<CombatPlayerRank>(@"CombatPlayerRank");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
