/*
 * protobuf-net contract whose only payload is one repeated int field listing item ids.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using com.msg;
namespace com.msg{
	/// <summary>
	/// Items (item ids) the server has given to the player.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgAddSingleItem_SC")]
	public class MsgAddSingleItem_SC : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		/// <summary>
		/// Readonly and getter-only, so protobuf-net appends the decoded ids to this list. It is
		/// never null, is empty when no ids arrive, and may hold the same id twice.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _single_item = new global::System.Collections.Generic.List<int>();
		/// <summary>
		/// Without IsPacked, each id goes out as its own tag and varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"single_item", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<int> single_item
		{
			get { return _single_item; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgAddSingleItem_SC>(@"MsgAddSingleItem_SC");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
