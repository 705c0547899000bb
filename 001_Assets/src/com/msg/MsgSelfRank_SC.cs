/*
 * Encodes a player id and two rank values, rank_star and rank_legend, as three required ints in a
 * protobuf-net message.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgSelfRank_SC")]
	public class MsgSelfRank_SC : global::ProtoBuf.IMessage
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
		private int _rank_star;
		/// <summary>
		/// The two rank values are independent required ints. Nothing here links them, so any
		/// combination, including both 0, is serialized as given.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rank_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rank_star
		{
			get { return _rank_star; }
			set { _rank_star = value; }
		}
		private int _rank_legend;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rank_legend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rank_legend
		{
			get { return _rank_legend; }
			set { _rank_legend = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Registration uses the same name string as the ProtoContract attribute above, and MsgID
		/// hands back whatever id that call returned.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgSelfRank_SC>(@"MsgSelfRank_SC");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
