/*
 * Declares protobuf-net contracts for player data. PlayerInfo bundles one player's ids, balances,
 * item, dress and task lists and profile strings, with the RoleBase, ItemInfo, DressInfo and
 * TaskInfo values written as embedded messages. MsgEditByClient carries a free string key and
 * value, MsgUpdateByServer carries the same pair without client_msg, and EditSelfCard_CS carries a
 * whole replacement RoleBase. Each type registers its name through MessageType.RegisterMsg to get
 * the id returned by MsgID, and keeps an IExtension slot for fields it does not declare.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.msg
{
	/// <summary>
	/// 玩家状态
	/// </summary>
	[Serializable, ProtoContract(Name="PlayerInfo")]
	public class PlayerInfo : IMessage, IExtensible
	{
		public PlayerInfo() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<PlayerInfo>("PlayerInfo");

		private IExtension extensionObject;
		private int _player_id;
		private string _account_name;
		/// <summary>
		/// Holds null after construction; nothing in this type creates a RoleBase, so one has to be
		/// assigned or decoded.
		/// </summary>
		private RoleBase _self_card;
		/// <summary>
		/// rmb, coin and real_rmb are signed ints with no range checks here; a negative balance is
		/// legal on the wire and costs ten bytes under TwosComplement.
		/// </summary>
		private int _rmb;
		private int _coin;
		private int _real_rmb;
		/// <summary>
		/// The four lists are readonly and created up front, so they are never null; with get-only
		/// properties, protobuf-net appends decoded elements to these instances, so merging into an
		/// existing PlayerInfo adds to whatever the lists already hold.
		/// </summary>
		private readonly List<ItemInfo> _item_list = new List<ItemInfo>();
		private readonly List<int> _single_item = new List<int>();
		private readonly List<DressInfo> _dress_list = new List<DressInfo>();
		private readonly List<TaskInfo> _task_list = new List<TaskInfo>();
		private string _bind_phone;
		private string _wx_image_url;
		private string _wx_nick_name;
		private int _event_id;
		private string _only_name;
		private int _test_flag;

		/// <summary>
		/// Tag numbers jump (1 to 3, 10 to 12, 15 to 17, 20, 25 to 27, 30, 35, 40); only the
		/// numbers matter on the wire, so new fields can take unused numbers, but existing ones
		/// must not change.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"account_name", DataFormat = DataFormat.Default)]
		public string account_name
		{
			get { return _account_name; }
			set { _account_name = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"self_card", DataFormat = DataFormat.Default)]
		public RoleBase self_card
		{
			get { return _self_card; }
			set { _self_card = value; }
		}
		[ProtoMember(10, IsRequired = true, Name = @"rmb", DataFormat = DataFormat.TwosComplement)]
		public int rmb
		{
			get { return _rmb; }
			set { _rmb = value; }
		}
		[ProtoMember(11, IsRequired = true, Name = @"coin", DataFormat = DataFormat.TwosComplement)]
		public int coin
		{
			get { return _coin; }
			set { _coin = value; }
		}
		[ProtoMember(12, IsRequired = true, Name = @"real_rmb", DataFormat = DataFormat.TwosComplement)]
		public int real_rmb
		{
			get { return _real_rmb; }
			set { _real_rmb = value; }
		}
		[ProtoMember(15, Name = @"item_list", DataFormat = DataFormat.Default)]
		public List<ItemInfo> item_list
		{
			get { return _item_list; }
		}
		/// <summary>
		/// A list of plain ints; IsPacked is not set, so each element is written with its own tag
		/// followed by its varint.
		/// </summary>
		[ProtoMember(16, Name = @"single_item", DataFormat = DataFormat.TwosComplement)]
		public List<int> single_item
		{
			get { return _single_item; }
		}
		[ProtoMember(17, Name = @"dress_list", DataFormat = DataFormat.Default)]
		public List<DressInfo> dress_list
		{
			get { return _dress_list; }
		}
		[ProtoMember(20, Name = @"task_list", DataFormat = DataFormat.Default)]
		public List<TaskInfo> task_list
		{
			get { return _task_list; }
		}
		/// <summary>
		/// bind_phone, wx_image_url and wx_nick_name are required, so they are written even when
		/// empty; like the other strings here, they start as null.
		/// </summary>
		[ProtoMember(25, IsRequired = true, Name = @"bind_phone", DataFormat = DataFormat.Default)]
		public string bind_phone
		{
			get { return _bind_phone; }
			set { _bind_phone = value; }
		}
		[ProtoMember(26, IsRequired = true, Name = @"wx_image_url", DataFormat = DataFormat.Default)]
		public string wx_image_url
		{
			get { return _wx_image_url; }
			set { _wx_image_url = value; }
		}
		[ProtoMember(27, IsRequired = true, Name = @"wx_nick_name", DataFormat = DataFormat.Default)]
		public string wx_nick_name
		{
			get { return _wx_nick_name; }
			set { _wx_nick_name = value; }
		}
		[ProtoMember(30, IsRequired = true, Name = @"event_id", DataFormat = DataFormat.TwosComplement)]
		public int event_id
		{
			get { return _event_id; }
			set { _event_id = value; }
		}
		[ProtoMember(35, IsRequired = true, Name = @"only_name", DataFormat = DataFormat.Default)]
		public string only_name
		{
			get { return _only_name; }
			set { _only_name = value; }
		}
		[ProtoMember(40, IsRequired = true, Name = @"test_flag", DataFormat = DataFormat.TwosComplement)]
		public int test_flag
		{
			get { return _test_flag; }
			set { _test_flag = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// 客户端直接修改,已实现勋章升级
	/// </summary>
	[Serializable, ProtoContract(Name="MsgEditByClient")]
	public class MsgEditByClient : IMessage, IExtensible
	{
		public MsgEditByClient() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<MsgEditByClient>("MsgEditByClient");

		private IExtension extensionObject;
		private int _client_msg;
		/// <summary>
		/// Key and value are both free strings, so typed data such as a number must be formatted by
		/// the sender and parsed by the receiver; nothing here limits which keys are accepted.
		/// </summary>
		private string _key;
		private string _value;

		[ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = DataFormat.TwosComplement)]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"key", DataFormat = DataFormat.Default)]
		public string key
		{
			get { return _key; }
			set { _key = value; }
		}
		/// <summary>
		/// Inside this setter, value means the implicit setter parameter, not this property, so
		/// _value = value stores the incoming string.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = @"value", DataFormat = DataFormat.Default)]
		public string value
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>
		/// Extension store created lazily on request.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// 服务器返回, 如果勋章升级 会返回所有勋章数据
	/// </summary>
	[Serializable, ProtoContract(Name="MsgUpdateByServer")]
	public class MsgUpdateByServer : IMessage, IExtensible
	{
		public MsgUpdateByServer() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<MsgUpdateByServer>("MsgUpdateByServer");

		private IExtension extensionObject;
		private string _key;
		private string _value;

		/// <summary>
		/// The same key/value pair as MsgEditByClient but at tags 1 and 2 instead of 2 and 3, since
		/// this type has no client_msg; bytes of one cannot be decoded as the other.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"key", DataFormat = DataFormat.Default)]
		public string key
		{
			get { return _key; }
			set { _key = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = DataFormat.Default)]
		public string value
		{
			get { return _value; }
			set { _value = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// 修改自己的名片
	/// </summary>
	[Serializable, ProtoContract(Name="EditSelfCard_CS")]
	public class EditSelfCard_CS : IMessage, IExtensible
	{
		public EditSelfCard_CS() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<EditSelfCard_CS>("EditSelfCard_CS");

		private IExtension extensionObject;
		private int _client_msg;
		private RoleBase _self_card;

		[ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = DataFormat.TwosComplement)]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		/// <summary>
		/// Sends a whole RoleBase as an embedded message, so an edit replaces the full card rather
		/// than naming single changed fields.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"self_card", DataFormat = DataFormat.Default)]
		public RoleBase self_card
		{
			get { return _self_card; }
			set { _self_card = value; }
		}

		/// <summary>
		/// Extension store created lazily on request.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}
