/*
 * Bundles a client_msg int with three required strings, phone_num, zone_num and code, into a
 * protobuf-net message. The strings use the default format, so each is written as a
 * length-prefixed UTF-8 field under tags 2 to 4.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgSMSBindPhone_CS")]
	public class MsgSMSBindPhone_CS : global::ProtoBuf.IMessage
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
		private string _phone_num;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"phone_num", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string phone_num
		{
			get { return _phone_num; }
			set { _phone_num = value; }
		}
		private string _zone_num;
		/// <summary>
		/// Both numbers are kept as strings rather than ints, so leading zeros or a plus sign
		/// survive encoding unchanged.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"zone_num", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string zone_num
		{
			get { return _zone_num; }
			set { _zone_num = value; }
		}
		private string _code;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string code
		{
			get { return _code; }
			set { _code = value; }
		}
		/// <summary>
		/// Created lazily by GetExtensionObject below, so it stays null until an unknown field is
		/// read or the store is requested.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgSMSBindPhone_CS>(@"MsgSMSBindPhone_CS");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
