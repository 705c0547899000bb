/*
 * protobuf-net contract for one action in a combat frame. The ProtoMember numbers 1–5, not the
 * order of the properties, fix the wire layout, so renumbering breaks compatibility with the
 * server. Every field is optional with a default of 0, and protobuf-net skips writing a value
 * equal to its default, so a 0 and an absent field read back the same.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	/// <summary>
	/// One player action in a frame: action_id is the action kind, action_data its int argument,
	/// x_pos and y_pos its position or direction.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"CombatActionInfo")]
	public class CombatActionInfo : global::ProtoBuf.IMessage
	{
        /// <summary>
        /// Returns the static id, so every instance of the type reports one value.
        /// </summary>
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _action_id = default(int);
		/// <summary>
		/// TwosComplement writes the int as a plain varint: an id from 0 to 127 takes one byte, and
		/// a negative one takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"action_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int action_id
		{
			get { return _action_id; }
			set { _action_id = value; }
		}
		private int _player_id = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private int _action_data = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"action_data", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int action_data
		{
			get { return _action_data; }
			set { _action_data = value; }
		}
		private float _x_pos = default(float);
		/// <summary>
		/// FixedSize stores the float as 4 raw bytes whatever its value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"x_pos", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float x_pos
		{
			get { return _x_pos; }
			set { _x_pos = value; }
		}
		private float _y_pos = default(float);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"y_pos", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float y_pos
		{
			get { return _y_pos; }
			set { _y_pos = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Set when the type is initialized, by registering the contract name with MessageType;
		/// MsgID returns it.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<CombatActionInfo>(@"CombatActionInfo");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
