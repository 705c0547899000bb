/*
 * Packs client_msg, an auth_code string and an integer auth_type into a protobuf-net message with
 * three required fields.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgWxAuthAccount_CS")]
	public class MsgWxAuthAccount_CS : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _client_msg;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		private string _auth_code;
		/// <summary>
		/// The code is written as a length-prefixed UTF-8 field. The serializer neither trims nor
		/// checks it, so its content goes out exactly as set.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"auth_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string auth_code
		{
			get { return _auth_code; }
			set { _auth_code = value; }
		}
		private int _auth_type;
		/// <summary>
		/// auth_type is a bare int rather than an enum, so any value, including 0 or negatives, is
		/// accepted and encoded.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"auth_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int auth_type
		{
			get { return _auth_type; }
			set { _auth_type = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgWxAuthAccount_CS>(@"MsgWxAuthAccount_CS");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
