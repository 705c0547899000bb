/*
 * protobuf-net contract pairing a slot with the item worn in it. It is sent alone in change
 * requests and appears as list entries in dress updates. Both fields are varint ints that default
 * to 0 and are written only when nonzero.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	/// <summary>
	/// One worn outfit: dress_part is the slot (the item's item_type2), dress_id the item id;
	/// dress_id 0 leaves the slot empty.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"DressInfo")]
	public class DressInfo : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _dress_part = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dress_part", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dress_part
		{
			get { return _dress_part; }
			set { _dress_part = value; }
		}
		private int _dress_id = default(int);
		/// <summary>
		/// Emptying slot 2 sends dress_part only; a message with both fields at 0 encodes as zero
		/// bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dress_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dress_id
		{
			get { return _dress_id; }
			set { _dress_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Static registration gives the id that MsgID returns.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<DressInfo>(@"DressInfo");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
