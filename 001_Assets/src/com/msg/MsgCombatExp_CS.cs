/*
 * Batches experience results as two repeated protobuf-net fields: one list of CombatPlayerExp
 * entries and one of WeaponExpInfo entries. Both lists are created with the object and exposed
 * without setters, so callers fill them with Add and the deserializer appends into them.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgCombatExp_CS")]
	public class MsgCombatExp_CS : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		/// <summary>
		/// Readonly and never null. An empty list writes nothing, and decoding a message without
		/// tag 1 leaves it empty rather than null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<com.msg.CombatPlayerExp> _player_exp = new global::System.Collections.Generic.List<com.msg.CombatPlayerExp>();
		[global::ProtoBuf.ProtoMember(1, Name=@"player_exp", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<com.msg.CombatPlayerExp> player_exp
		{
			get { return _player_exp; }
		}
		private readonly global::System.Collections.Generic.List<com.msg.WeaponExpInfo> _weapon_use = new global::System.Collections.Generic.List<com.msg.WeaponExpInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"weapon_use", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<com.msg.WeaponExpInfo> weapon_use
		{
			get { return _weapon_use; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCombatExp_CS>(@"MsgCombatExp_CS");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
