/*
 * Declares protobuf-net contracts around player entry. MsgPlayerEnter carries a player id and
 * login code plus eight optional device strings. MsgPlayerEnterAgain carries only the id and code,
 * MsgPlayerOnline only a player id, and MsgGameClientResponseBegin only client_msg. Each registers
 * its name through MessageType.RegisterMsg to get the id returned by MsgID, and keeps an
 * IExtension slot for fields it does not declare.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.msg
{
	/// <summary>
	/// 玩家进入
	/// </summary>
	[Serializable, ProtoContract(Name="MsgPlayerEnter")]
	public class MsgPlayerEnter : IMessage, IExtensible
	{
		public MsgPlayerEnter() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<MsgPlayerEnter>("MsgPlayerEnter");

		private IExtension extensionObject;
		private int _player_id;
		/// <summary>
		/// login_code has no initializer, so unlike the device strings below it is null until set.
		/// </summary>
		private string _login_code;
		/// <summary>
		/// Each optional string starts as "" to match its DefaultValue attribute; protobuf-net
		/// omits a value equal to the default, so unset device details cost no bytes and read back
		/// as "" rather than null. Changing an initializer without its attribute would break that
		/// round trip.
		/// </summary>
		private string _os = "";
		private string _os_version = "";
		private string _device_name = "";
		private string _screen = "";
		private string _mno = "";
		private string _nm = "";
		private string _device = "";
		private string _did = "";

		/// <summary>
		/// player_id and login_code are required, so both are written even when they hold 0 or an
		/// empty string.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"login_code", DataFormat = DataFormat.Default)]
		public string login_code
		{
			get { return _login_code; }
			set { _login_code = value; }
		}
		/// <summary>
		/// Tags 3 to 10 are optional and have no required order of assignment; any subset may be
		/// filled.
		/// </summary>
		[DefaultValue("")]
		[ProtoMember(3, IsRequired = false, Name = @"os", DataFormat = DataFormat.Default)]
		public string os
		{
			get { return _os; }
			set { _os = value; }
		}
		[DefaultValue("")]
		[ProtoMember(4, IsRequired = false, Name = @"os_version", DataFormat = DataFormat.Default)]
		public string os_version
		{
			get { return _os_version; }
			set { _os_version = value; }
		}
		[DefaultValue("")]
		[ProtoMember(5, IsRequired = false, Name = @"device_name", DataFormat = DataFormat.Default)]
		public string device_name
		{
			get { return _device_name; }
			set { _device_name = value; }
		}
		[DefaultValue("")]
		[ProtoMember(6, IsRequired = false, Name = @"screen", DataFormat = DataFormat.Default)]
		public string screen
		{
			get { return _screen; }
			set { _screen = value; }
		}
		[DefaultValue("")]
		[ProtoMember(7, IsRequired = false, Name = @"mno", DataFormat = DataFormat.Default)]
		public string mno
		{
			get { return _mno; }
			set { _mno = value; }
		}
		[DefaultValue("")]
		[ProtoMember(8, IsRequired = false, Name = @"nm", DataFormat = DataFormat.Default)]
		public string nm
		{
			get { return _nm; }
			set { _nm = value; }
		}
		[DefaultValue("")]
		[ProtoMember(9, IsRequired = false, Name = @"device", DataFormat = DataFormat.Default)]
		public string device
		{
			get { return _device; }
			set { _device = value; }
		}
		[DefaultValue("")]
		[ProtoMember(10, IsRequired = false, Name = @"did", DataFormat = DataFormat.Default)]
		public string did
		{
			get { return _did; }
			set { _did = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// 短连接登录
	/// </summary>
	[Serializable, ProtoContract(Name="MsgPlayerEnterAgain")]
	public class MsgPlayerEnterAgain : IMessage, IExtensible
	{
		public MsgPlayerEnterAgain() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<MsgPlayerEnterAgain>("MsgPlayerEnterAgain");

		private IExtension extensionObject;
		private int _player_id;
		private string _login_code;

		/// <summary>
		/// Same tags and types as the first two fields of MsgPlayerEnter, so encoded
		/// MsgPlayerEnterAgain bytes also decode as a MsgPlayerEnter whose device strings stay "",
		/// and the reverse puts tags 3 to 10 into this type's extension store.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"login_code", DataFormat = DataFormat.Default)]
		public string login_code
		{
			get { return _login_code; }
			set { _login_code = value; }
		}

		/// <summary>
		/// Extension store created lazily on request.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// 玩家上线
	/// </summary>
	[Serializable, ProtoContract(Name="MsgPlayerOnline")]
	public class MsgPlayerOnline : IMessage, IExtensible
	{
		public MsgPlayerOnline() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<MsgPlayerOnline>("MsgPlayerOnline");

		private IExtension extensionObject;
		private int _player_id;

		/// <summary>
		/// The only field; a player id of 0 is still written because the member is required.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// 客户端响应服务器接收完成
	/// </summary>
	[Serializable, ProtoContract(Name="MsgGameClientResponseBegin")]
	public class MsgGameClientResponseBegin : IMessage, IExtensible
	{
		public MsgGameClientResponseBegin() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<MsgGameClientResponseBegin>("MsgGameClientResponseBegin");

		private IExtension extensionObject;
		private int _client_msg;

		/// <summary>
		/// The only field, at tag 1 like client_msg in the other types, written as a plain varint
		/// int.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = DataFormat.TwosComplement)]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}

		/// <summary>
		/// Extension store created lazily on request.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}
