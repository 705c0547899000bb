/*
 * Carries a calendar date as three required ints, year, month and day, in a protobuf-net message.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"MsgUpdateDate")]
	public class MsgUpdateDate : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _year;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"year", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int year
		{
			get { return _year; }
			set { _year = value; }
		}
		private int _month;
		/// <summary>
		/// Nothing checks the parts against each other or against calendar ranges, so a month of 13
		/// or a day of 0 is serialized unchanged.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"month", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int month
		{
			get { return _month; }
			set { _month = value; }
		}
		private int _day;
		/// <summary>
		/// Each part is its own varint, so a day of 5 takes one byte for the value plus one byte
		/// for its tag.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int day
		{
			get { return _day; }
			set { _day = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgUpdateDate>(@"MsgUpdateDate");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
