/*
 * protobuf-net contract for a request holding one nested DressInfo as field 1.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	/// <summary>
	/// Wear an outfit in a slot, or take it off with dress_id 0. The answer is MsgUpdateDress_SC.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgChangeDress_CS")]
	public class MsgChangeDress_CS : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		/// <summary>
		/// Null until set, and not written while null, so a request sent without it carries an
		/// empty body.
		/// </summary>
		private com.msg.DressInfo _dress = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dress", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public com.msg.DressInfo dress
		{
			get { return _dress; }
			set { _dress = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// MsgID returns this id, registered once when the type initializes.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgChangeDress_CS>(@"MsgChangeDress_CS");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
