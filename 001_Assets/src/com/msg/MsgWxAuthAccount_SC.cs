/*
 * Holds three required strings, nick_name, image_url and open_id, as a protobuf-net message. Each
 * is written as length-prefixed UTF-8 under tags 1 to 3.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgWxAuthAccount_SC")]
	public class MsgWxAuthAccount_SC : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private string _nick_name;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nick_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string nick_name
		{
			get { return _nick_name; }
			set { _nick_name = value; }
		}
		private string _image_url;
		/// <summary>
		/// Kept as plain text; nothing here parses or validates it as a URL before it is
		/// serialized.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"image_url", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string image_url
		{
			get { return _image_url; }
			set { _image_url = value; }
		}
		private string _open_id;
		/// <summary>
		/// Tags are fixed at 1, 2 and 3. Reordering the properties changes nothing on the wire, but
		/// renumbering the tags does.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"open_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string open_id
		{
			get { return _open_id; }
			set { _open_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgWxAuthAccount_SC>(@"MsgWxAuthAccount_SC");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
