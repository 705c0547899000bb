using System;
using ProtoBuf;
using System.Collections.Generic;
using com.msg;
namespace com.msg{
	/// <summary>
	/// One logic frame from the match server: frame_id is the frame time, send_id the consecutive
	/// packet number, action_list the player actions of that frame.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"CombatFrameInfo")]
	public class CombatFrameInfo : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _frame_id = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"frame_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int frame_id
		{
			get { return _frame_id; }
			set { _frame_id = value; }
		}
		private int _send_id = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"send_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int send_id
		{
			get { return _send_id; }
			set { _send_id = value; }
		}
		/// <summary>
		/// Created with the instance, so it is never null; a frame without actions arrives empty.
		/// </summary>
		private readonly global::System.Collections.Generic.List<com.msg.CombatActionInfo> _action_list = new global::System.Collections.Generic.List<com.msg.CombatActionInfo>();
		[global::ProtoBuf.ProtoMember(3, Name=@"action_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<com.msg.CombatActionInfo> action_list
		{
			get { return _action_list; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<CombatFrameInfo>(@"CombatFrameInfo");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
