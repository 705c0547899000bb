/*
 * A field-less protobuf-net message: serializing it writes no fields, so the receiver acts on its
 * registered id alone. Any fields it does not know are kept through GetExtensionObject.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgCombatRank_SC")]
	public class MsgCombatRank_SC : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCombatRank_SC>(@"MsgCombatRank_SC");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
