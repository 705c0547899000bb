/*
 * Describes one player's combat experience state as a protobuf-net message. It holds a required
 * player id, a required nested RoleBase under tag 2 and a repeated list of WeaponExpInfo entries.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgSelfCombatExp_SC")]
	public class MsgSelfCombatExp_SC : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private com.msg.RoleBase _self_card;
		/// <summary>
		/// The nested RoleBase is written as a length-prefixed submessage. The field starts null
		/// and stays null until a caller or the deserializer assigns it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"self_card", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public com.msg.RoleBase self_card
		{
			get { return _self_card; }
			set { _self_card = value; }
		}
		/// <summary>
		/// Unlike self_card, the list is created up front and has no setter, so it is never null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<com.msg.WeaponExpInfo> _weapon_use = new global::System.Collections.Generic.List<com.msg.WeaponExpInfo>();
		[global::ProtoBuf.ProtoMember(3, Name=@"weapon_use", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<com.msg.WeaponExpInfo> weapon_use
		{
			get { return _weapon_use; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgSelfCombatExp_SC>(@"MsgSelfCombatExp_SC");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
