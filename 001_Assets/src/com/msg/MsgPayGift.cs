/*
 * Defines four protobuf-net message contracts for a payment exchange; each is a plain data holder
 * that the serializer fills or reads through its tagged properties. Each type gets its numeric id
 * by calling MessageType.RegisterMsg with its own name when its static fields initialize, and
 * every instance returns that shared id from MsgID. Every member here is marked IsRequired, so
 * protobuf-net writes it even when it holds its default value. Each type also keeps an IExtension
 * slot where fields it does not declare can be kept between a read and a later write.
 */
using System;
using ProtoBuf;

namespace com.msg
{
	/// <summary>
	/// 下单
	/// </summary>
	[Serializable, ProtoContract(Name="MsgWxPrePay_SC")]
	public class MsgWxPrePay_SC : IMessage, IExtensible
	{
		public MsgWxPrePay_SC() {}
		public uint MsgID { get { return __msg_id; } }
		/// <summary>
		/// Static, so every instance reports the same id; the registration call runs no later than
		/// the first read of this field, including a read through MsgID.
		/// </summary>
		public static uint __msg_id = MessageType.RegisterMsg<MsgWxPrePay_SC>("MsgWxPrePay_SC");

		/// <summary>
		/// Stays null until GetExtensionObject is asked to create it, which happens only when the
		/// serializer has unrecognised fields to keep.
		/// </summary>
		private IExtension extensionObject;
		private string _random;
		private string _url;
		private string _sign;

		/// <summary>
		/// Only tag numbers 1 to 3, not the property names, identify these fields on the wire, so
		/// renumbering a member breaks exchange with any peer built from the same schema.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"random", DataFormat = DataFormat.Default)]
		public string random
		{
			get { return _random; }
			set { _random = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"url", DataFormat = DataFormat.Default)]
		public string url
		{
			get { return _url; }
			set { _url = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"sign", DataFormat = DataFormat.Default)]
		public string sign
		{
			get { return _sign; }
			set { _sign = value; }
		}

		/// <summary>
		/// Passes the field by ref so Extensible.GetExtensionObject can create the store and assign
		/// it back to this instance when createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// 发送订单到微信
	/// </summary>
	[Serializable, ProtoContract(Name="MsgWxPay_CS")]
	public class MsgWxPay_CS : IMessage, IExtensible
	{
		public MsgWxPay_CS() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<MsgWxPay_CS>("MsgWxPay_CS");

		private IExtension extensionObject;
		private int _client_msg;
		private string _prepay_id;
		private string _random;

		/// <summary>
		/// TwosComplement writes the int as a plain varint: 0 to 127 take one byte, while any
		/// negative value is sign-extended and takes ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = DataFormat.TwosComplement)]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"prepay_id", DataFormat = DataFormat.Default)]
		public string prepay_id
		{
			get { return _prepay_id; }
			set { _prepay_id = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"random", DataFormat = DataFormat.Default)]
		public string random
		{
			get { return _random; }
			set { _random = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// 微信支付结果回调
	/// </summary>
	[Serializable, ProtoContract(Name="MsgWxPay_SC")]
	public class MsgWxPay_SC : IMessage, IExtensible
	{
		public MsgWxPay_SC() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<MsgWxPay_SC>("MsgWxPay_SC");

		private IExtension extensionObject;
		private string _prepay_id;
		private string _random;
		private string _time_stamp;
		private string _sign;

		/// <summary>
		/// These field names also occur in MsgWxPrePay_SC and MsgWxPay_CS, but with other tags
		/// (prepay_id is 2 there and 1 here, random is 1 or 3 there and 2 here), so bytes of one
		/// type cannot be decoded as another.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"prepay_id", DataFormat = DataFormat.Default)]
		public string prepay_id
		{
			get { return _prepay_id; }
			set { _prepay_id = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"random", DataFormat = DataFormat.Default)]
		public string random
		{
			get { return _random; }
			set { _random = value; }
		}
		/// <summary>
		/// The time stamp travels as a string, so a numeric value has to be formatted by the sender
		/// and parsed by the receiver.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = @"time_stamp", DataFormat = DataFormat.Default)]
		public string time_stamp
		{
			get { return _time_stamp; }
			set { _time_stamp = value; }
		}
		[ProtoMember(4, IsRequired = true, Name = @"sign", DataFormat = DataFormat.Default)]
		public string sign
		{
			get { return _sign; }
			set { _sign = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// 发送订单到苹果支付
	/// </summary>
	[Serializable, ProtoContract(Name="MsgIOSPay_CS")]
	public class MsgIOSPay_CS : IMessage, IExtensible
	{
		public MsgIOSPay_CS() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<MsgIOSPay_CS>("MsgIOSPay_CS");

		private IExtension extensionObject;
		private int _client_msg;
		private string _order_id;
		private string _receipt_data;

		[ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = DataFormat.TwosComplement)]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"order_id", DataFormat = DataFormat.Default)]
		public string order_id
		{
			get { return _order_id; }
			set { _order_id = value; }
		}
		/// <summary>
		/// The receipt is a single string at tag 3, so binary receipt data has to be text-encoded
		/// before it is assigned here.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = @"receipt_data", DataFormat = DataFormat.Default)]
		public string receipt_data
		{
			get { return _receipt_data; }
			set { _receipt_data = value; }
		}

		/// <summary>
		/// Same lazy extension store as the other types; nothing in this type reads it.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}
