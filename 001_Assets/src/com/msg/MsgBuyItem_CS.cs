using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	/// <summary>
	/// Buy one shop entry (its id in the Shop config) with coins. Sent as a request; the items it
	/// gives arrive as MsgAddSingleItem_SC inside the reply.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgBuyItem_CS")]
	public class MsgBuyItem_CS : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _client_msg = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		private int _shop_id = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"shop_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int shop_id
		{
			get { return _shop_id; }
			set { _shop_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgBuyItem_CS>(@"MsgBuyItem_CS");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
