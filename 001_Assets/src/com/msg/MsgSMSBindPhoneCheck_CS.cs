/*
 * Holds a single required client_msg int in a protobuf-net message. The type's id is fetched once
 * from registration and returned by MsgID.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgSMSBindPhoneCheck_CS")]
	public class MsgSMSBindPhoneCheck_CS : global::ProtoBuf.IMessage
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
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Public and static, so the id belongs to the class rather than to each instance and can
		/// be read without creating one.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgSMSBindPhoneCheck_CS>(@"MsgSMSBindPhoneCheck_CS");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
