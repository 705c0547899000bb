/*
 * Declares protobuf-net message contracts. Each class registers itself with MessageType under its
 * contract name through the static __msg_id initializer and returns that id from MsgID, so classes
 * with identical field layouts are told apart only by the id. Fields carry fixed wire tags, ints
 * use plain varint encoding, lists are get-only and filled in place, and tags a class does not
 * declare are kept in extensionObject. Messages nest: ChatPlayerInfo holds RoleBase and
 * ChatPlayerGroupInfo entries, ChatGroupInfo holds a GroupCardInfo, and the four chat and hello
 * messages carry ChatWordInfo.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.msg
{
	#region Messages
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoleBase")]
	public partial class RoleBase : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Runs when the type is initialized, which the runtime guarantees before the first read of
		/// __msg_id, directly or through MsgID; until then MessageType.GetMsgType cannot find
		/// RoleBase. If the id is already in the map, RegisterMsg returns 0 and that 0 is stored
		/// here.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<RoleBase>("RoleBase");

		/// <summary>
		/// Instance view of the static id, so code holding any message object can get its registry
		/// key without knowing the concrete class.
		/// </summary>
		public uint MsgID { 
			get { return __msg_id; }
		}

		private int _player_id;
		/// <summary>
		/// Peers match fields by tag 1, not by name. IsRequired makes it written even when 0, and
		/// TwosComplement is plain varint, so 300 takes two bytes and any negative value takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private string _player_name = "";
		/// <summary>
		/// Optional with DefaultValue(""), so an empty name is left off the wire and a message
		/// without tag 2 reads back as "" rather than null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string player_name
		{
			get { return _player_name; }
			set { _player_name = value; }
		}
		private int _player_exp = default(int);
		/// <summary>
		/// Optional with default 0, so a zero value is not written and a reader cannot tell a sent
		/// 0 from an absent field.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"player_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int player_exp
		{
			get { return _player_exp; }
			set { _player_exp = value; }
		}
		/// <summary>
		/// Holds fields whose tags this class does not declare, so they survive a read followed by
		/// a write; Extensible.GetExtensionObject creates the store only when createIfMissing is
		/// true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatWordInfo")]
	public partial class ChatWordInfo : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Registered the same way as RoleBase; in these contracts it appears nested inside
		/// MsgChat_CS, MsgChat_SC, MsgHelloChat_CS and MsgHelloChat_SC.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<ChatWordInfo>("ChatWordInfo");

		public uint MsgID { 
			get { return __msg_id; }
		}

		private int _player_id = default(int);
		/// <summary>
		/// Unlike RoleBase.player_id, tag 1 here is optional with default 0, so an id of 0 is
		/// omitted from the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private int _send_time = default(int);
		/// <summary>
		/// Same optional rule: a send_time of 0 is not written, and an absent tag 2 reads back as
		/// 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"send_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int send_time
		{
			get { return _send_time; }
			set { _send_time = value; }
		}
		/// <summary>
		/// Has no initializer, so a new instance holds null here even though tag 3 is required,
		/// unlike RoleBase.player_name, which starts as "". Strings are written as length-prefixed
		/// UTF-8.
		/// </summary>
		private string _word_data;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"word_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string word_data
		{
			get { return _word_data; }
			set { _word_data = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatPlayerInfo")]
	public partial class ChatPlayerInfo : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Groups one RoleBase with three lists; the entries in friend_list and friend_req use the
		/// same RoleBase contract as self_card.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<ChatPlayerInfo>("ChatPlayerInfo");

		public uint MsgID { 
			get { return __msg_id; }
		}

		private int _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private RoleBase _self_card = null;
		/// <summary>
		/// Nested message written length-delimited under tag 2; a new instance holds null until it
		/// is assigned.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"self_card", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RoleBase self_card
		{
			get { return _self_card; }
			set { _self_card = value; }
		}
		/// <summary>
		/// Get-only list that is never null. An empty list writes nothing, and deserializing adds
		/// entries to it instead of replacing it, so reading into a reused instance appends to what
		/// it already holds.
		/// </summary>
		private readonly global::System.Collections.Generic.List<RoleBase> _friend_list = new global::System.Collections.Generic.List<RoleBase>();
		[global::ProtoBuf.ProtoMember(3, Name=@"friend_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<RoleBase> friend_list
		{
			get { return _friend_list; }
		}
			
		/// <summary>
		/// Same RoleBase element type as friend_list; only tag 4 versus tag 3 tells the two lists
		/// apart on the wire.
		/// </summary>
		private readonly global::System.Collections.Generic.List<RoleBase> _friend_req = new global::System.Collections.Generic.List<RoleBase>();
		[global::ProtoBuf.ProtoMember(4, Name=@"friend_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<RoleBase> friend_req
		{
			get { return _friend_req; }
		}
			
		/// <summary>
		/// Each ChatPlayerGroupInfo element is written as its own length-delimited tag-5 item, so
		/// three groups produce three tag-5 entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ChatPlayerGroupInfo> _group_list = new global::System.Collections.Generic.List<ChatPlayerGroupInfo>();
		[global::ProtoBuf.ProtoMember(5, Name=@"group_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ChatPlayerGroupInfo> group_list
		{
			get { return _group_list; }
		}
			
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatPlayerGroupInfo")]
	public partial class ChatPlayerGroupInfo : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Three required ints with tags 1 to 3, each written even when it is 0.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<ChatPlayerGroupInfo>("ChatPlayerGroupInfo");

		public uint MsgID { 
			get { return __msg_id; }
		}

		private int _group_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int group_id
		{
			get { return _group_id; }
			set { _group_id = value; }
		}
		private int _update_state;
		/// <summary>
		/// Required like group_id, so it is written even when 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"update_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int update_state
		{
			get { return _update_state; }
			set { _update_state = value; }
		}
		private int _update_chat;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"update_chat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int update_chat
		{
			get { return _update_chat; }
			set { _update_chat = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GroupCardInfo")]
	public partial class GroupCardInfo : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Three required fields, two ints and a string; a new instance starts with group_name null
		/// and both ints 0.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<GroupCardInfo>("GroupCardInfo");

		public uint MsgID { 
			get { return __msg_id; }
		}

		private int _group_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int group_id
		{
			get { return _group_id; }
			set { _group_id = value; }
		}
		private string _group_name;
		/// <summary>
		/// Required string with no initializer, so it stays null until assigned, unlike
		/// RoleBase.player_name.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"group_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string group_name
		{
			get { return _group_name; }
			set { _group_name = value; }
		}
		private int _master_id;
		/// <summary>
		/// An int under tag 3, encoded as a plain varint like group_id.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"master_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int master_id
		{
			get { return _master_id; }
			set { _master_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatGroupInfo")]
	public partial class ChatGroupInfo : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Pairs one GroupCardInfo with a list of player ids.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<ChatGroupInfo>("ChatGroupInfo");

		public uint MsgID { 
			get { return __msg_id; }
		}

		private GroupCardInfo _group_card;
		/// <summary>
		/// Required nested GroupCardInfo under tag 1; a new instance holds null until it is
		/// assigned.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"group_card", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public GroupCardInfo group_card
		{
			get { return _group_card; }
			set { _group_card = value; }
		}
		/// <summary>
		/// Repeated int without IsPacked, so every element carries its own tag: [5, 7, 9] is
		/// written as three tag-2 varints, six bytes in all, and an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _player_id = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(2, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> player_id
		{
			get { return _player_id; }
		}
			
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EnterChatServer")]
	public partial class EnterChatServer : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Same tags and types as EnterChatServerAgain, so the two payloads encode identically and
		/// only the registered id distinguishes them.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<EnterChatServer>("EnterChatServer");

		public uint MsgID { 
			get { return __msg_id; }
		}

		private int _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private string _login_code;
		/// <summary>
		/// Required string with no initializer: it is null until assigned, then written as
		/// length-prefixed UTF-8 under tag 2.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"login_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string login_code
		{
			get { return _login_code; }
			set { _login_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EnterChatServerAgain")]
	public partial class EnterChatServerAgain : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Repeats EnterChatServer's layout field for field, so a receiver has to pick the class
		/// from the id before decoding.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<EnterChatServerAgain>("EnterChatServerAgain");

		public uint MsgID { 
			get { return __msg_id; }
		}

		private int _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private string _login_code;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"login_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string login_code
		{
			get { return _login_code; }
			set { _login_code = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgChatPlayerOnline")]
	public partial class MsgChatPlayerOnline : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Carries only a required player_id under tag 1.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgChatPlayerOnline>("MsgChatPlayerOnline");

		public uint MsgID { 
			get { return __msg_id; }
		}

		/// <summary>
		/// Required here, unlike in ChatWordInfo, so an id of 0 is still written.
		/// </summary>
		private int _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgChatResponse")]
	public partial class MsgChatResponse : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// One required int at tag 1, the same layout as MsgGetChatOffline_CS.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgChatResponse>("MsgChatResponse");

		public uint MsgID { 
			get { return __msg_id; }
		}

		private int _client_msg;
		/// <summary>
		/// Required, so a client_msg of 0 is still written as two bytes, the tag and a zero varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgChatError_SC")]
	public partial class MsgChatError_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Two required ints. Here player_id sits at tag 2 rather than tag 1 as in the other
		/// classes, so copying fields between them by tag number would mix up error_id and
		/// player_id.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgChatError_SC>("MsgChatError_SC");

		public uint MsgID { 
			get { return __msg_id; }
		}

		private int _error_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int error_id
		{
			get { return _error_id; }
			set { _error_id = value; }
		}
		private int _player_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgChat_CS")]
	public partial class MsgChat_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Same three tags and types as MsgHelloChat_CS, so the bytes are interchangeable and the
		/// id alone selects the class.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgChat_CS>("MsgChat_CS");

		public uint MsgID { 
			get { return __msg_id; }
		}

		private int _client_msg;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		private int _send_to_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"send_to_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int send_to_id
		{
			get { return _send_to_id; }
			set { _send_to_id = value; }
		}
		private ChatWordInfo _send_data = null;
		/// <summary>
		/// One nested ChatWordInfo under tag 3, null on a new instance; in MsgChat_SC, by contrast,
		/// send_data is a list.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"send_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ChatWordInfo send_data
		{
			get { return _send_data; }
			set { _send_data = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgChat_SC")]
	public partial class MsgChat_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Not the mirror of MsgChat_CS on the wire: send_to_id moves to tag 1 and send_data
		/// becomes a repeated list at tag 2, so a MsgChat_CS payload would not decode to the same
		/// values here.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgChat_SC>("MsgChat_SC");

		public uint MsgID { 
			get { return __msg_id; }
		}

		private int _send_to_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"send_to_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int send_to_id
		{
			get { return _send_to_id; }
			set { _send_to_id = value; }
		}
		/// <summary>
		/// Get-only list: deserializing appends one ChatWordInfo per tag-2 item, so a message
		/// carrying three words yields three entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ChatWordInfo> _send_data = new global::System.Collections.Generic.List<ChatWordInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"send_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ChatWordInfo> send_data
		{
			get { return _send_data; }
		}
			
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgGetChatOffline_CS")]
	public partial class MsgGetChatOffline_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// One required int at tag 1, byte for byte the same layout as MsgChatResponse.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgGetChatOffline_CS>("MsgGetChatOffline_CS");

		public uint MsgID { 
			get { return __msg_id; }
		}

		private int _client_msg;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgHelloChat_CS")]
	public partial class MsgHelloChat_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Same layout as MsgChat_CS: client_msg, send_to_id and a single ChatWordInfo at tags 1 to
		/// 3.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgHelloChat_CS>("MsgHelloChat_CS");

		public uint MsgID { 
			get { return __msg_id; }
		}

		private int _client_msg;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		private int _send_to_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"send_to_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int send_to_id
		{
			get { return _send_to_id; }
			set { _send_to_id = value; }
		}
		private ChatWordInfo _send_data = null;
		/// <summary>
		/// Required nested message, null until assigned.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"send_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ChatWordInfo send_data
		{
			get { return _send_data; }
			set { _send_data = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgHelloChat_SC")]
	public partial class MsgHelloChat_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Same layout as MsgChat_SC: a required send_to_id at tag 1 and a ChatWordInfo list at tag
		/// 2.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgHelloChat_SC>("MsgHelloChat_SC");

		public uint MsgID { 
			get { return __msg_id; }
		}

		private int _send_to_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"send_to_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int send_to_id
		{
			get { return _send_to_id; }
			set { _send_to_id = value; }
		}
		/// <summary>
		/// Never null. An empty list writes no tag-2 items, and decoding into a reused instance
		/// appends to the existing entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ChatWordInfo> _send_data = new global::System.Collections.Generic.List<ChatWordInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"send_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ChatWordInfo> send_data
		{
			get { return _send_data; }
		}
			
		/// <summary>
		/// Unknown tags collected here are written back out when this object is serialized again.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

    #endregion
}
