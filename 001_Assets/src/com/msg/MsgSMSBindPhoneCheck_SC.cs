/*
 * An empty protobuf-net message with no declared fields, so its meaning rests on its registered
 * id. Any extra fields received are held in extensionObject for re-serialization.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgSMSBindPhoneCheck_SC")]
	public class MsgSMSBindPhoneCheck_SC : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgSMSBindPhoneCheck_SC>(@"MsgSMSBindPhoneCheck_SC");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
