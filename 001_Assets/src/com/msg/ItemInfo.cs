/*
 * protobuf-net contract with no declared fields; it exists for its registered id and its place in
 * item lists.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	/// <summary>
	/// An entry of PlayerInfo.item_list. The client reads no field of it.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"ItemInfo")]
	public class ItemInfo : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		/// <summary>
		/// Holds any fields the sender includes, since none of them match a declared member.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<ItemInfo>(@"ItemInfo");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
