/*
 * Declares protobuf-net data contracts whose properties are plain get/set wrappers over private
 * fields, read and written by the tag numbers in their ProtoMember attributes, with warning 1591
 * about missing XML doc comments turned off until the matching restore at the end. Every class
 * gets a numeric id once, at type initialization, by passing its own type and contract name to
 * MessageType.RegisterMsg, and hands that stored id back through MsgID. Each optional field
 * carries a DefaultValue that matches its initial value, so an omitted field reads back the same
 * as one set to that default. MsgLoginChat_SC embeds a whole LineInfo as a nested message, which
 * ties the two contracts' wire layouts together.
 */
#pragma warning disable 1591

#region Designer generated code

using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.msg 
{
    [global::System.Serializable, ProtoContract(Name=@"UserLoginSign")]
    public partial class UserLoginSign : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// The static initializer runs once, before UserLoginSign is first used, so every instance
        /// reports the same id through MsgID without calling RegisterMsg again.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<UserLoginSign>("UserLoginSign");
        public uint MsgID { get { return __msg_id; } }
        /// <summary>
        /// Both fields start as null and are filled either by the caller or by protobuf-net while
        /// reading tags 1 and 2.
        /// </summary>
        private string _account_name;

        private string _password;


        /// <summary>
        /// Tag 1 with the Default format sends this string length-delimited: "abc" becomes 0x0A
        /// 0x03 followed by its three UTF-8 bytes, where 0x0A is (1 &lt;&lt; 3) | 2. Changing the
        /// tag number breaks compatibility with any peer still using 1.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"account_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string account_name
        {
            get { return _account_name; }
            set
            {
                _account_name = value;
            }
        }

        /// <summary>
        /// Tag 2 gives key byte 0x12, which is (2 &lt;&lt; 3) | 2. IsRequired makes protobuf-net
        /// write the field regardless of any default.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string password
        {
            get { return _password; }
            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// Holds data for tags this class does not declare, so fields from a newer peer survive a
        /// read followed by a write.
        /// </summary>
        IExtension extensionObject;
        /// <summary>
        /// The extension object is created only when createIfMissing is true, so a message with no
        /// unknown fields never allocates one.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, ProtoContract(Name = @"CreateRole")]
    public partial class CreateRole : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// CreateRole registers under its own contract name. As in the other classes here, the
        /// field is public and static, so one id is shared across all instances.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<CreateRole>("CreateRole");
        public uint MsgID { get { return __msg_id; } }
        private int _client_msg;
        private string _player_name;
        /// <summary>
        /// Starting at "" matches the DefaultValue on platform. When tag 3 is absent from incoming
        /// data, the property therefore reads "" rather than null.
        /// </summary>
        private string _platform = "";

        private string _device = "";

        private string _did = "";

        /// <summary>
        /// TwosComplement writes the plain int as a varint: 300 becomes 0x08 0xAC 0x02, while any
        /// negative value takes ten bytes because it is sign-extended to 64 bits.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int client_msg
        {
            get { return _client_msg; }
            set
            {
                _client_msg = value;
            }
        }

        /// <summary>
        /// Required, so unlike the three fields after it, player_name has no DefaultValue and is
        /// written on every serialization.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string player_name
        {
            get { return _player_name; }
            set
            {
                _player_name = value;
            }
        }

        /// <summary>
        /// With IsRequired false and DefaultValue "", protobuf-net leaves tag 3 off the wire
        /// whenever platform equals "". The field initializer makes the receiver see "" in that
        /// case.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = @"platform", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string platform
        {
            get { return _platform; }
            set
            {
                _platform = value;
            }
        }

        /// <summary>
        /// Same rule as platform, applied to tag 4: an empty device costs no bytes.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"device", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string device
        {
            get { return _device; }
            set
            {
                _device = value;
            }
        }

        /// <summary>
        /// Attribute order has no effect. Tag 5 follows the same omit-when-"" rule as tags 3 and 4.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"did", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string did
        {
            get { return _did; }
            set
            {
                _did = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, ProtoContract(Name=@"RoleInfo")]
    public partial class RoleInfo : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// RoleInfo carries a single required int and registers its own id like the other
        /// contracts.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<RoleInfo>("RoleInfo");
        public uint MsgID { get { return __msg_id; } }
        private int _player_id;


        /// <summary>
        /// Because the member is required, a player_id of 0 is still sent, as 0x08 0x00.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set
            {
                _player_id = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, ProtoContract(Name = @"LineStatus")]
    public partial class LineStatus : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<LineStatus>("LineStatus");
        public uint MsgID { get { return __msg_id; } }
        /// <summary>
        /// Both ints are required, so a line with role_num 0 still sends tag 2 as 0x10 0x00.
        /// </summary>
        private int _line_id;
        private int _role_num;

        [ProtoMember(1, IsRequired = true, Name = @"line_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int line_id
        {
            get { return _line_id; }
            set
            {
                _line_id = value;
            }
        }

        [ProtoMember(2, IsRequired = true, Name = @"role_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int role_num
        {
            get { return _role_num; }
            set
            {
                _role_num = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, ProtoContract(Name=@"LineInfo")]
    public partial class LineInfo : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// LineInfo is used both on its own, through this id, and nested inside MsgLoginChat_SC,
        /// where only its fields and not its id are written.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<LineInfo>("LineInfo");
        public uint MsgID { get { return __msg_id; } }
        /// <summary>
        /// All four fields are required. The string starts as null until it is set or read from the
        /// wire.
        /// </summary>
        private int _line_id;
        private string _line_addr;
        private int _line_port;
        private int _line_status;


        [ProtoMember(1, IsRequired = true, Name=@"line_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int line_id
        {
            get { return _line_id; }
            set
            {
                _line_id = value;
            }
        }

        [ProtoMember(2, IsRequired = true, Name=@"line_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string line_addr
        {
            get { return _line_addr; }
            set
            {
                _line_addr = value;
            }
        }

        /// <summary>
        /// A port of 8080 is written as 0x18 0x90 0x3F: key (3 &lt;&lt; 3) | 0, then 8080 split
        /// into the 7-bit groups 0x10 (with its continuation bit set) and 0x3F.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name=@"line_port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int line_port
        {
            get { return _line_port; }
            set
            {
                _line_port = value;
            }
        }

        /// <summary>
        /// Stored as a raw int; this contract gives no meaning to particular values.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name=@"line_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int line_status
        {
            get { return _line_status; }
            set
            {
                _line_status = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, ProtoContract(Name=@"LoginCode")]
    public partial class LoginCode : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// LoginCode holds one required string under tag 1, the same tag and format that
        /// MsgLoginChat_SC uses for its own login_code.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<LoginCode>("LoginCode");
        public uint MsgID { get { return __msg_id; } }
        private string _login_code;

        //登录校验序列号
        [ProtoMember(1, IsRequired = true, Name=@"login_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string login_code
        {
            get { return _login_code; }
            set
            {
                _login_code = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //MsgChangePassword_CS
    [global::System.Serializable, ProtoContract(Name = @"MsgChangePassword_CS")]
    public partial class MsgChangePassword_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Registered like the other contracts. The first three tags are required and the last
        /// three are optional with defaults.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgChangePassword_CS>("MsgChangePassword_CS");
        public uint MsgID { get { return __msg_id; } }
        private int _change_time;
        private string _change_sign;
        private string _new_password;
        /// <summary>
        /// The "" initializer pairs with DefaultValue("") on tag 4, so an unset account_name is
        /// neither sent nor read back as null.
        /// </summary>
        private string _account_name = "";
        private int _player_id;
        private int _game_line;


        /// <summary>
        /// change_time is a 32-bit int sent as a varint. A value of 0 is still written because the
        /// member is required.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"change_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int change_time
        {
            get { return _change_time; }
            set
            {
                _change_time = value;
            }
        }

        /// <summary>
        /// Required strings have no initializer, so change_sign and new_password stay null until
        /// assigned.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"change_sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string change_sign
        {
            get { return _change_sign; }
            set
            {
                _change_sign = value;
            }
        }

        [ProtoMember(3, IsRequired = true, Name = @"new_password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string new_password
        {
            get { return _new_password; }
            set
            {
                _new_password = value;
            }
        }

        [global::System.ComponentModel.DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"account_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string account_name
        {
            get { return _account_name; }
            set
            {
                _account_name = value;
            }
        }

        /// <summary>
        /// With DefaultValue(0), a player_id of 0 is not written, and an int field already starts
        /// at 0, so the receiver sees 0 either way.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(0)]
        [ProtoMember(5, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set
            {
                _player_id = value;
            }
        }

        /// <summary>
        /// game_line follows the same omit-when-zero rule as player_id, under tag 6.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(0)]
        [ProtoMember(6, IsRequired = false, Name = @"game_line", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int game_line
        {
            get { return _game_line; }
            set
            {
                _game_line = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //MsgChangePassword_SC
    [global::System.Serializable, ProtoContract(Name = @"MsgChangePassword_SC")]
    public partial class MsgChangePassword_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgChangePassword_SC>("MsgChangePassword_SC");
        public uint MsgID { get { return __msg_id; } }
        /// <summary>
        /// All three fields are required, so each serialization writes tags 1 to 3.
        /// </summary>
        private int _player_id;
        private int _ret_code;
        private string _ret_string;


        [ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set
            {
                _player_id = value;
            }
        }

        /// <summary>
        /// A negative ret_code is valid, but as a TwosComplement varint it takes ten bytes; -1
        /// becomes 0x10 followed by nine 0xFF bytes and 0x01.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ret_code
        {
            get { return _ret_code; }
            set
            {
                _ret_code = value;
            }
        }

        [ProtoMember(3, IsRequired = true, Name = @"ret_string", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ret_string
        {
            get { return _ret_string; }
            set
            {
                _ret_string = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //MsgLoginChat_CS
    [global::System.Serializable, ProtoContract(Name = @"MsgLoginChat_CS")]
    public partial class MsgLoginChat_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Tags 1 to 3 are required and tag 4 is optional.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgLoginChat_CS>("MsgLoginChat_CS");
        public uint MsgID { get { return __msg_id; } }
        private int _client_msg;
        private string _account_name;
        private int _login_time;
        /// <summary>
        /// Starts at "" to match DefaultValue on tag 4, so a request without a login_sign reads
        /// back "" and sends nothing for it.
        /// </summary>
        private string _login_sign = "";


        [ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int client_msg
        {
            get { return _client_msg; }
            set
            {
                _client_msg = value;
            }
        }

        [ProtoMember(2, IsRequired = true, Name = @"account_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string account_name
        {
            get { return _account_name; }
            set
            {
                _account_name = value;
            }
        }

        /// <summary>
        /// login_time is held in a signed 32-bit int and sent as a varint under key 0x18.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"login_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int login_time
        {
            get { return _login_time; }
            set
            {
                _login_time = value;
            }
        }

        [global::System.ComponentModel.DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name = @"login_sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string login_sign
        {
            get { return _login_sign; }
            set
            {
                _login_sign = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //MsgLoginChat_SC
    [global::System.Serializable, ProtoContract(Name = @"MsgLoginChat_SC")]
    public partial class MsgLoginChat_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// This contract combines a string with a nested LineInfo.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgLoginChat_SC>("MsgLoginChat_SC");
        public uint MsgID { get { return __msg_id; } }
        private string _login_code;
        /// <summary>
        /// Starts as null until assigned or read from tag 2.
        /// </summary>
        private LineInfo _line_info;


        [ProtoMember(1, IsRequired = true, Name = @"login_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string login_code
        {
            get { return _login_code; }
            set
            {
                _login_code = value;
            }
        }

        /// <summary>
        /// The nested LineInfo is written under key 0x12 as a length-prefixed block containing its
        /// own tags 1 to 4. Any change to LineInfo's tags changes this message's payload too.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"line_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public LineInfo line_info
        {
            get { return _line_info; }
            set
            {
                _line_info = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //MsgLoginClientResponseBegin
    [global::System.Serializable, ProtoContract(Name = @"MsgLoginClientResponseBegin")]
    public partial class MsgLoginClientResponseBegin : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Begin and End declare the same single field with the same tag and format, so their
        /// serialized bodies are byte-identical for equal client_msg values. Only MsgID can tell
        /// them apart.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgLoginClientResponseBegin>("MsgLoginClientResponseBegin");
        public uint MsgID { get { return __msg_id; } }
        private int _client_msg;

        [ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int client_msg
        {
            get { return _client_msg; }
            set
            {
                _client_msg = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //MsgLoginClientResponseEnd
    [global::System.Serializable, ProtoContract(Name = @"MsgLoginClientResponseEnd")]
    public partial class MsgLoginClientResponseEnd : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Registers separately from MsgLoginClientResponseBegin even though the body layout is the
        /// same.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgLoginClientResponseEnd>("MsgLoginClientResponseEnd");
        public uint MsgID { get { return __msg_id; } }
        private int _client_msg;

        [ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int client_msg
        {
            get { return _client_msg; }
            set
            {
                _client_msg = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, ProtoContract(Name = @"MsgChangeOnlyName_CS")]
    public partial class MsgChangeOnlyName_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgChangeOnlyName_CS>("MsgChangeOnlyName_CS");
        public uint MsgID { get { return __msg_id; } }
        /// <summary>
        /// Declaration order here differs from tag order. On the wire, fields are identified by tag
        /// number, not by where they are declared.
        /// </summary>
        private int _client_msg;
        private string _old_name = "";

        private int _player_id;
        private string _new_name;
        [ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int client_msg
        {
            get { return _client_msg; }
            set
            {
                _client_msg = value;
            }
        }

        /// <summary>
        /// Optional tag 2 sits between required tags 1 and 3. A player_id of 0 is left off the
        /// wire.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(0)]
        [ProtoMember(2, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set
            {
                _player_id = value;
            }
        }

        /// <summary>
        /// new_name is required and starts null, while old_name starts at "" because it is optional
        /// with DefaultValue("").
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"new_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string new_name
        {
            get { return _new_name; }
            set
            {
                _new_name = value;
            }
        }

        [ProtoMember(4, IsRequired = false, Name = @"old_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string old_name
        {
            get { return _old_name; }
            set
            {
                _old_name = value;
            }
        }

        /// <summary>
        /// As in every contract here, this slot keeps tags that the class does not declare.
        /// </summary>
        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore 1591
#endregion
