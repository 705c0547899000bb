/*
 * Defines a protobuf-net contract pairing a player id with an experience amount, both required
 * ints encoded as varints. Its message id comes from one registration call in a static
 * initializer, and MsgID on every instance returns that shared value. MsgCombatExp_CS carries a
 * list of these.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"CombatPlayerExp")]
	public class CombatPlayerExp : global::ProtoBuf.IMessage
	{
        /// <summary>
        /// Reading the static field makes sure the registration call has run before the id is
        /// returned.
        /// </summary>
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
		private int _player_exp;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"player_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int player_exp
		{
			get { return _player_exp; }
			set { _player_exp = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<CombatPlayerExp>(@"CombatPlayerExp");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
