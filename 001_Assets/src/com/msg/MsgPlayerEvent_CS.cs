/*
 * Encodes a pair of required ints, client_msg at tag 1 and event_id at tag 2, as a protobuf-net
 * message.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgPlayerEvent_CS")]
	public class MsgPlayerEvent_CS : global::ProtoBuf.IMessage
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
		private int _event_id;
		/// <summary>
		/// The tag numbers identify the fields on the wire. Renaming the properties leaves the
		/// encoding unchanged, but changing these numbers breaks compatibility with the other side.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"event_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int event_id
		{
			get { return _event_id; }
			set { _event_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgPlayerEvent_CS>(@"MsgPlayerEvent_CS");
		
		/// <summary>
		/// Explicit IExtensible member that protobuf-net calls to store fields with unknown tags.
		/// The store is created only when createIfMissing is true.
		/// </summary>
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
