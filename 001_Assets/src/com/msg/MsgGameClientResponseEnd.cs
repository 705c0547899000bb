/*
 * Wraps one required integer, client_msg, in a protobuf-net message. The same field name at tag 1
 * appears in several other messages here, such as MsgPlayerEvent_CS.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgGameClientResponseEnd")]
	public class MsgGameClientResponseEnd : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _client_msg;
		/// <summary>
		/// Because the field is required, a client_msg of 0 is still sent rather than dropped as a
		/// default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgGameClientResponseEnd>(@"MsgGameClientResponseEnd");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
