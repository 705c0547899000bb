/*
 * Defines two protobuf-net messages. MsgGetCompertitorInfo_CS holds one required player id, and
 * CompertitorOfflineInfo holds a required experience total plus a repeated list of WeaponExpInfo
 * entries. Each class registers itself under its own contract name and returns that id from MsgID,
 * following the pattern of the other com.msg message types.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgGetCompertitorInfo_CS")]
	public class MsgGetCompertitorInfo_CS : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _player_id;
		/// <summary>
		/// Because the field is required, a player_id of 0 is still written to the wire rather than
		/// dropped as a default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgGetCompertitorInfo_CS>(@"MsgGetCompertitorInfo_CS");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"CompertitorOfflineInfo")]
	public class CompertitorOfflineInfo : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _player_exp;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int player_exp
		{
			get { return _player_exp; }
			set { _player_exp = value; }
		}
		/// <summary>
		/// Shares its name with the int field weapon_exp inside WeaponExpInfo but holds whole
		/// WeaponExpInfo entries. The list is never null and starts empty.
		/// </summary>
		private readonly global::System.Collections.Generic.List<com.msg.WeaponExpInfo> _weapon_exp = new global::System.Collections.Generic.List<com.msg.WeaponExpInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"weapon_exp", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<com.msg.WeaponExpInfo> weapon_exp
		{
			get { return _weapon_exp; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<CompertitorOfflineInfo>(@"CompertitorOfflineInfo");
		
		/// <summary>
		/// Returns the store of fields that protobuf-net read but could not map, so they are
		/// written back out when this object is serialized again.
		/// </summary>
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
