/*
 * protobuf-net contract whose only payload is a repeated nested DressInfo, each entry being one
 * slot change.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using com.msg;
namespace com.msg{
	/// <summary>
	/// Outfit slots the server has changed; slots not listed keep what they hold.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgUpdateDress_SC")]
	public class MsgUpdateDress_SC : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		/// <summary>
		/// protobuf-net fills this by appending each decoded DressInfo. It is never null and is
		/// empty when nothing changed. If two entries name the same slot, both are kept; nothing
		/// here merges them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<com.msg.DressInfo> _dress_list = new global::System.Collections.Generic.List<com.msg.DressInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"dress_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<com.msg.DressInfo> dress_list
		{
			get { return _dress_list; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgUpdateDress_SC>(@"MsgUpdateDress_SC");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
