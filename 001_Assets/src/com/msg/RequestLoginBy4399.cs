/*
 * protobuf-net contract for the web platform's login request: an int as field 1 and three strings
 * as fields 2–4, all optional. The strings start as "". Like an int of 0, a field is not written
 * while it equals its default, so an unused field costs no bytes.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	/// <summary>
	/// Web platform login request with the uid, name and ext taken from the page URL.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"RequestLoginBy4399")]
	public class RequestLoginBy4399 : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		/// <summary>
		/// Sent as a varint int; 0 is its default and is then left off the message.
		/// </summary>
		private int _client_msg = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		/// <summary>
		/// Serialized as length-prefixed UTF-8; an empty uid is omitted rather than sent.
		/// </summary>
		private string _uid = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		private string _name = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private string _ext = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ext", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string ext
		{
			get { return _ext; }
			set { _ext = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Registered by contract name during type initialization; MsgID hands it out.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<RequestLoginBy4399>(@"RequestLoginBy4399");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
