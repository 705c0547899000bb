/*
 * Sends a list of CombatPlayerRank entries as a single repeated protobuf-net field. Its type id is
 * registered from the contract name when the static field is first read.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgCombatRank_CS")]
	public class MsgCombatRank_CS : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private readonly global::System.Collections.Generic.List<com.msg.CombatPlayerRank> _rank_list = new global::System.Collections.Generic.List<com.msg.CombatPlayerRank>();
		/// <summary>
		/// The list is bound to tag 2 and no tag 1 is declared here, so a peer's schema must use 2
		/// for this field to decode it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"rank_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<com.msg.CombatPlayerRank> rank_list
		{
			get { return _rank_list; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCombatRank_CS>(@"MsgCombatRank_CS");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
