/*
 * protobuf-net contract with six optional fields, numbered 1–6 on the wire. The ints travel as
 * varints and the two coordinates as fixed 4-byte floats. A field equal to its default (0, or ""
 * for the name) is not written, so a receiver cannot tell an unset field from a zero one.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	/// <summary>
	/// A player entering the match: name, client mode, rank stars and start position.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"CompetitorEnterInfo")]
	public class CompetitorEnterInfo : global::ProtoBuf.IMessage
	{
        /// <summary>
        /// Reads the static id registered for the type, shared by all instances.
        /// </summary>
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _player_id = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		/// <summary>
		/// Starts as "" rather than null; an empty name matches DefaultValue and is left off the
		/// wire.
		/// </summary>
		private string _player_name = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string player_name
		{
			get { return _player_name; }
			set { _player_name = value; }
		}
		private int _client_mode = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"client_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int client_mode
		{
			get { return _client_mode; }
			set { _client_mode = value; }
		}
		private int _rank_star = default(int);
		/// <summary>
		/// A rank_star of 0 is omitted; a value of 3 encodes as a tag plus one byte, two bytes in
		/// all.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rank_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int rank_star
		{
			get { return _rank_star; }
			set { _rank_star = value; }
		}
		private float _x_pos = default(float);
		/// <summary>
		/// A player starting at the origin sends neither coordinate. At (2, 0) only x_pos is sent,
		/// as a one-byte tag plus 4 bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"x_pos", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float x_pos
		{
			get { return _x_pos; }
			set { _x_pos = value; }
		}
		private float _y_pos = default(float);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"y_pos", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float y_pos
		{
			get { return _y_pos; }
			set { _y_pos = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Registration runs in the static initializer and fixes the id that MsgID reports.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<CompetitorEnterInfo>(@"CompetitorEnterInfo");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
