/*
 * Packs a client id and a config string into a protobuf-net message. The config field has the same
 * name and string type as the one in ConfigVersion_SC.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgCheckConfigVersion_CS")]
	public class MsgCheckConfigVersion_CS : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _client_id;
		/// <summary>
		/// TwosComplement writes the int as a plain varint. A negative client_id takes ten bytes on
		/// the wire, while small positive ones take one or two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"client_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int client_id
		{
			get { return _client_id; }
			set { _client_id = value; }
		}
		private string _config;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"config", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string config
		{
			get { return _config; }
			set { _config = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCheckConfigVersion_CS>(@"MsgCheckConfigVersion_CS");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
