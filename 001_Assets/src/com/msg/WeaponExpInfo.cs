/*
 * Pairs a weapon id with an experience amount as two required ints in a protobuf-net message. It
 * serves as the element type of lists in MsgCombatExp_CS, MsgSelfCombatExp_SC and
 * CompertitorOfflineInfo.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"WeaponExpInfo")]
	public class WeaponExpInfo : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _weapon_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"weapon_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int weapon_id
		{
			get { return _weapon_id; }
			set { _weapon_id = value; }
		}
		private int _weapon_exp;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"weapon_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int weapon_exp
		{
			get { return _weapon_exp; }
			set { _weapon_exp = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// MsgID reads this static, so registration has run by the time any instance reports its
		/// id.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<WeaponExpInfo>(@"WeaponExpInfo");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
