/*
 * Declares the message contracts that protobuf-net reads and writes for combat search, joining and
 * rejoining, actions, replay frames, errors, per-weapon counts and friend requests, responses and
 * deletions. Every class follows one pattern: a static id taken once from MessageType.RegisterMsg
 * and returned by the instance property MsgID, numbered ProtoMember properties that fix the wire
 * layout, and a lazily created extension object. Some messages nest other contracts, such as
 * CombatCountInfo lists in the two count messages, a CombatActionInfo in combat actions,
 * CompetitorEnterInfo entries and RoleBase player data. Field numbers, not names or declaration
 * order, decide what goes on the wire and in which order. Changing a number, a DataFormat or an
 * IsRequired flag changes the bytes that both ends must agree on.
 */
using ProtoBuf;

namespace com.msg
{
    /// <summary>
    /// Name only labels the contract in protobuf-net's schema. The binary payload carries field
    /// numbers, never names, so renaming the class leaves its encoding unchanged, although the same
    /// string is also passed to RegisterMsg below. Serializable additionally opts the type into
    /// .NET's own serialization.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgSearchCombat_CS")]
    public class MsgSearchCombat_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A public parameterless constructor lets protobuf-net create an empty instance before it
        /// fills in the fields it decodes.
        /// </summary>
        public MsgSearchCombat_CS () {}
        /// <summary>
        /// Returns the static __msg_id, so every instance of a class reports the same id, and
        /// reading it touches no per-instance state.
        /// </summary>
        public uint MsgID
        {
            get { return __msg_id;}
        }
        /// <summary>
        /// The static initializer runs during type initialization, before __msg_id is first read,
        /// so registration under this name happens once per type. The uint kept here is whatever
        /// RegisterMsg returns; nothing in this class derives it.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgSearchCombat_CS>(@"MsgSearchCombat_CS");

        private int _client_msg;
        /// <summary>
        /// IsRequired = true makes protobuf-net write this field even when it is 0. With
        /// TwosComplement it is a plain varint, so client_msg = 5 becomes the two bytes 08 05: key
        /// 1&lt;&lt;3|0 = 0x08, then the value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int client_msg
        {
            get { return _client_msg; }
            set { _client_msg = value; }
        }
        private int _client_mode;
        /// <summary>
        /// Also required, so it is always written, with key 0x10 (field 2, wire type 0). Negative
        /// values cost ten bytes because TwosComplement sign-extends an int to 64 bits before
        /// varint encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"client_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int client_mode
        {
            get { return _client_mode; }
            set { _client_mode = value; }
        }
        /// <summary>
        /// This field is optional with DefaultValue(0), so protobuf-net skips it whenever it equals
        /// 0, and a reader cannot tell an explicit 0 from an absent field. The initializer matches
        /// that default, so a freshly built or freshly decoded object reads 0 in both cases.
        /// </summary>
        private int _player_id = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Starting as "" keeps the field equal to DefaultValue(""), so an unset name is omitted
        /// rather than written as an empty entry. A non-empty name is written as key 0x22 (field 4,
        /// wire type 2), a length, then its UTF-8 bytes.
        /// </summary>
        private string _player_name = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"player_name", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }
        /// <summary>
        /// Follows the same skip-when-zero rule as player_id. Although it is declared between two
        /// required fields, protobuf-net writes fields in ascending number order, so it always
        /// follows player_name and precedes rank_star.
        /// </summary>
        private int _line_id = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"line_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int line_id
        {
            get { return _line_id; }
            set { _line_id = value; }
        }
        /// <summary>
        /// Because it is required, a zero rank_star is still written, as 30 00: key 6&lt;&lt;3|0 =
        /// 48 = 0x30, then the value 0.
        /// </summary>
        private int _rank_star;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"rank_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rank_star
        {
            get { return _rank_star; }
            set { _rank_star = value; }
        }
        /// <summary>
        /// Stays null until protobuf-net asks for it with createIfMissing true, which happens when
        /// a payload holds field numbers this class does not declare. Those fields are kept here
        /// and written back on the next serialization.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Delegates to Extensible.GetExtensionObject. That method returns the stored object,
        /// creates one and stores it through the ref when createIfMissing is true and none exists,
        /// and otherwise returns null. The explicit interface implementation keeps the method off
        /// the class's public members.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// player_id, combat_id, address and port are required and therefore always written, while
    /// join_code is skipped when it equals "".
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgSearchCombat_SC")]
    public class MsgSearchCombat_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgSearchCombat_SC() { }
        public uint MsgID
        {
            get { return __msg_id; }
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgSearchCombat_SC>(@"MsgSearchCombat_SC");

        private int _player_id;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = "player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private int _combat_id;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = "combat_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int combat_id
        {
            get { return _combat_id; }
            set { _combat_id = value; }
        }

        /// <summary>
        /// Unlike the required join_code in MsgCombatOnline_CS, this one is optional and starts as
        /// "", so an empty code adds no bytes to the payload.
        /// </summary>
        private string _join_code = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"join_code", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string join_code
        {
            get { return _join_code; }
            set { _join_code = value; }
        }
        /// <summary>
        /// It has no initializer, so it starts null rather than empty like join_code. Because it is
        /// required, an empty string set here is still written, as 22 00.
        /// </summary>
        private string _address;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "address", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string address
        {
            get { return _address; }
            set { _address = value; }
        }
        /// <summary>
        /// port = 8080 encodes as 28 90 3F. The key is 5&lt;&lt;3|0 = 0x28. The low seven bits of
        /// 8080 are 0x10, which becomes 0x90 with the continuation bit set, and 8080&gt;&gt;7 = 63
        /// = 0x3F follows.
        /// </summary>
        private int _port;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int port
        {
            get { return _port; }
            set { _port = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Field numbers are local to each contract: player_id is 2 here but 3 in MsgSearchCombat_CS,
    /// so one message's bytes cannot be read with the other's class.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgStopSearchCombat_CS")]
    public class MsgStopSearchCombat_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgStopSearchCombat_CS () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgStopSearchCombat_CS>(@"MsgStopSearchCombat_CS");

        private int _client_msg;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int client_msg
        {
            get { return _client_msg; }
            set { _client_msg = value; }
        }
        private int _player_id = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Its only field is optional and skipped at 0, so an instance with player_id 0 encodes to an
    /// empty payload unless extension data was captured earlier.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgStopSearchCombat_SC")]
    public class MsgStopSearchCombat_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgStopSearchCombat_SC() { }
        public uint MsgID
        {
            get { return __msg_id; }
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgStopSearchCombat_SC>(@"MsgStopSearchCombat_SC");

        private int _player_id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgCombatAction_CS")]
    public class MsgCombatAction_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgCombatAction_CS () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCombatAction_CS>(@"MsgCombatAction_CS");

        /// <summary>
        /// With no initializer, the field starts null. When set, the CombatActionInfo is written as
        /// a length-delimited sub-message: key 0x0A (field 1, wire type 2), its length, then its
        /// own encoded fields.
        /// </summary>
        private CombatActionInfo _action;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CombatActionInfo action
        {
            get { return _action; }
            set { _action = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Has the same field numbers, types and formats as MsgCombatReOnline_CS, so equal values
    /// produce byte-identical payloads and nothing in the bytes tells the two apart.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgCombatOnline_CS")]
    public class MsgCombatOnline_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgCombatOnline_CS () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCombatOnline_CS>(@"MsgCombatOnline_CS");

        private int _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// This required join_code has no initializer and starts null, unlike the optional,
        /// empty-initialized join_code in MsgSearchCombat_SC.
        /// </summary>
        private string _join_code;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"join_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string join_code
        {
            get { return _join_code; }
            set { _join_code = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// combat_id and random_seed are required and always written. enter_list may contribute nothing
    /// when it is empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgCombatOnline_SC")]
    public class MsgCombatOnline_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgCombatOnline_SC() { }
        public uint MsgID
        {
            get { return __msg_id; }
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCombatOnline_SC>(@"MsgCombatOnline_SC");

        private int _combat_id;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = "combat_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int combat_id
        {
            get { return _combat_id; }
            set { _combat_id = value; }
        }
        /// <summary>
        /// A value from 0 to 127 costs one byte after its key 0x10. A negative value costs ten,
        /// because TwosComplement sign-extends it to 64 bits.
        /// </summary>
        private int _random_seed;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = "random_seed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int random_seed
        {
            get { return _random_seed; }
            set { _random_seed = value; }
        }
        /// <summary>
        /// The list is created once and exposed without a setter, so protobuf-net adds decoded
        /// CompetitorEnterInfo items to this same instance. Each element is written as its own
        /// field-3 sub-message. An empty list adds no bytes, and decoding into a reused object
        /// appends rather than replaces.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CompetitorEnterInfo> _enter_list = new global::System.Collections.Generic.List<CompetitorEnterInfo>();
        [global::ProtoBuf.ProtoMember(3, Name = "enter_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CompetitorEnterInfo> enter_list
        {
            get { return _enter_list; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgCombatReOnline_CS")]
    public class MsgCombatReOnline_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgCombatReOnline_CS () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCombatReOnline_CS>(@"MsgCombatReOnline_CS");

        private int _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private string _join_code;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"join_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string join_code
        {
            get { return _join_code; }
            set { _join_code = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Declares no fields, so it encodes to an empty payload apart from any extension data kept
    /// from an earlier read.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgCombatReOnline_SC")]
    public class MsgCombatReOnline_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgCombatReOnline_SC () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCombatReOnline_SC>(@"MsgCombatReOnline_SC");

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Has no members of its own, like MsgCombatInit_SC below. Its payload is empty, so anything it
    /// conveys rests on the id obtained from RegisterMsg.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgCombatInit_CS")]
    public class MsgCombatInit_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgCombatInit_CS () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCombatInit_CS>(@"MsgCombatInit_CS");

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgCombatInit_SC")]
    public class MsgCombatInit_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgCombatInit_SC () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCombatInit_SC>(@"MsgCombatInit_SC");

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// combat_id is required, so even 0 is written, as 08 00.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgBeginCombat_SC")]
    public class MsgBeginCombat_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgBeginCombat_SC () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgBeginCombat_SC>(@"MsgBeginCombat_SC");

        private int _combat_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"combat_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int combat_id
        {
            get { return _combat_id; }
            set { _combat_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgGetOldFrame_CS")]
    public class MsgGetOldFrame_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgGetOldFrame_CS () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgGetOldFrame_CS>(@"MsgGetOldFrame_CS");

        /// <summary>
        /// No IsPacked flag is set, so each int is written as its own key and value. The list 3, 4,
        /// 5 becomes 08 03 08 04 08 05, six bytes, rather than one length-prefixed block. Like the
        /// other get-only lists, decoding appends to this instance.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _send_id = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name = @"send_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> send_id
        {
            get { return _send_id; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgCombatError_SC")]
    public class MsgCombatError_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgCombatError_SC() { }
        public uint MsgID
        {
            get { return __msg_id; }
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCombatError_SC>(@"MsgCombatError_SC");

        private int _error_id;
        /// <summary>
        /// Required, so every instance carries an error_id on the wire, 0 included. The contract
        /// itself puts no bounds on the value.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = "error_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int error_id
        {
            get { return _error_id; }
            set { _error_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Registered through RegisterMsg like the top-level messages, yet here it serves as the
    /// element type of count_list in MsgCombatCount_CS and MsgCombatCountInfo_SC, where each entry
    /// is nested as a sub-message.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"CombatCountInfo")]
    public class CombatCountInfo : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public CombatCountInfo() { }
        public uint MsgID
        {
            get { return __msg_id; }
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<CombatCountInfo>(@"CombatCountInfo");

        private int _weapon_id;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = "weapon_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int weapon_id
        {
            get { return _weapon_id; }
            set { _weapon_id = value; }
        }
        private int _use_time;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = "use_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int use_time
        {
            get { return _use_time; }
            set { _use_time = value; }
        }
        /// <summary>
        /// All three fields are required, so a zero still appears. An entry with weapon_id 2,
        /// use_time 30 and kill_cnt 0 encodes as 08 02 10 1E 18 00, six bytes, with 30 = 0x1E.
        /// </summary>
        private int _kill_cnt;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = "kill_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int kill_cnt
        {
            get { return _kill_cnt; }
            set { _kill_cnt = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgCombatCount_CS")]
    public class MsgCombatCount_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgCombatCount_CS () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCombatCount_CS>(@"MsgCombatCount_CS");

        /// <summary>
        /// player_id is optional and skipped at 0, so a message with no player_id and an empty
        /// count_list encodes to nothing.
        /// </summary>
        private int _player_id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Each CombatCountInfo is written as key 0x12 (field 2, wire type 2), a length, then its
        /// bytes. The six-byte entry traced in CombatCountInfo becomes 12 06 08 02 10 1E 18 00.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CombatCountInfo> _count_list = new global::System.Collections.Generic.List<CombatCountInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"count_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CombatCountInfo> count_list
        {
            get { return _count_list; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Declares no fields, so its payload is empty unless extension data was captured on a previous
    /// read.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgCombatCount_SC")]
    public class MsgCombatCount_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgCombatCount_SC () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCombatCount_SC>(@"MsgCombatCount_SC");

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Its single field is optional with default 0, so setting player_id to 0 leaves the payload
    /// empty, the same as never setting it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgGetCombatCount_CS")]
    public class MsgGetCombatCount_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgGetCombatCount_CS () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgGetCombatCount_CS>(@"MsgGetCombatCount_CS");

        private int _player_id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

     [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgCombatCountInfo_SC")]
    public class MsgCombatCountInfo_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgCombatCountInfo_SC () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgCombatCountInfo_SC>(@"MsgCombatCountInfo_SC");

        /// <summary>
        /// The same list type sits at field 1 here, not field 2 as in MsgCombatCount_CS, so each
        /// entry's key is 0x0A instead of 0x12. The traced entry would become 0A 06 08 02 10 1E 18
        /// 00.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CombatCountInfo> _count_list = new global::System.Collections.Generic.List<CombatCountInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"count_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CombatCountInfo> count_list
        {
            get { return _count_list; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Has the same two required ints at the same numbers as MsgDelFriend_CS, so equal values
    /// encode to identical bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgRequestNewFriend_CS")]
    public class MsgRequestNewFriend_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgRequestNewFriend_CS () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgRequestNewFriend_CS>(@"MsgRequestNewFriend_CS");

        private int _client_msg;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int client_msg
        {
            get { return _client_msg; }
            set { _client_msg = value; }
        }
        private int _player_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Matches MsgNewFriend_SC field for field: a required player_id at 1 and a required RoleBase
    /// at 2. Payloads with equal values are therefore byte-identical.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgNewFriendRequeset_SC")]
    public class MsgNewFriendRequeset_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgNewFriendRequeset_SC () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgNewFriendRequeset_SC>(@"MsgNewFriendRequeset_SC");

        private int _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Starts null because it has no initializer. When set, the RoleBase is written as a
        /// length-delimited sub-message under key 0x12 (field 2, wire type 2).
        /// </summary>
        private RoleBase _player_info;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"player_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RoleBase player_info
        {
            get { return _player_info; }
            set { _player_info = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgResponseNewFriend_CS")]
    public class MsgResponseNewFriend_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgResponseNewFriend_CS () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgResponseNewFriend_CS>(@"MsgResponseNewFriend_CS");

        private int _client_msg;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int client_msg
        {
            get { return _client_msg; }
            set { _client_msg = value; }
        }
        private int _player_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// A required int whose range the contract does not limit. res = 1 appends 18 01 after the
        /// client_msg and player_id entries, and 0 is still written as 18 00.
        /// </summary>
        private int _res;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"res", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgNewFriend_SC")]
    public class MsgNewFriend_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgNewFriend_SC () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgNewFriend_SC>(@"MsgNewFriend_SC");

        private int _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Same nested layout as player_info in MsgNewFriendRequeset_SC: key 0x12, a length, then
        /// the RoleBase bytes. It starts null until assigned.
        /// </summary>
        private RoleBase _player_info;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"player_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RoleBase player_info
        {
            get { return _player_info; }
            set { _player_info = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgDelFriend_CS")]
    public class MsgDelFriend_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {
        public MsgDelFriend_CS () {}
        public uint MsgID
        {
            get { return __msg_id;}
        }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgDelFriend_CS>(@"MsgDelFriend_CS");

        private int _client_msg;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int client_msg
        {
            get { return _client_msg; }
            set { _client_msg = value; }
        }
        /// <summary>
        /// player_id is required here and written even at 0, unlike the search and count messages,
        /// where it is optional and dropped at 0.
        /// </summary>
        private int _player_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
