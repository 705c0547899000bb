/*
 * Declares protobuf-net contracts for order and payment data, built like the other message files:
 * private fields behind get/set properties, tagged by ProtoMember, each registered once at type
 * initialization through MessageType.RegisterMsg, with the id exposed by MsgID and an extension
 * slot that keeps unknown tags. Fields marked IsRequired are written on every serialization. Every
 * optional field is an int with DefaultValue(0), so a zero is left off the wire and an absent
 * field reads back as zero. The same field name does not always mean the same wire type across
 * classes: money is a string in one contract and an int in another.
 */
#pragma warning disable 1591

#region Designer generated code

using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.msg 
{
    [global::System.Serializable, ProtoContract(Name=@"MsgPayInfo_WS")]
    public partial class MsgPayInfo_WS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Registered once per type, like every contract in this file.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgPayInfo_WS>("MsgPayInfo_WS");
        public uint MsgID { get { return __msg_id; } }
        private string _order_id;
        /// <summary>
        /// money is a string here, so tag 2 is length-delimited (wire type 2). MsgPayOrder_SC
        /// declares money as an int varint under the same tag, so one contract's tag 2 cannot be
        /// read as the other's.
        /// </summary>
        private string _money;
        private int _platform;
        private int _player_id;
        private int _order_index;


        [ProtoMember(1, IsRequired = true, Name=@"order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string order_id
        {
            get { return _order_id; }
            set
            {
                _order_id = value;
            }
        }

        [ProtoMember(2, IsRequired = true, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string money
        {
            get { return _money; }
            set
            {
                _money = value;
            }
        }

        /// <summary>
        /// platform is an int here but a string in CreateRole, so the two are not interchangeable
        /// despite the shared name.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name=@"platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int platform
        {
            get { return _platform; }
            set
            {
                _platform = value;
            }
        }

        /// <summary>
        /// Optional with DefaultValue(0): a player_id of 0 is omitted, and the receiver's field
        /// stays 0.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(0)]
        [ProtoMember(4, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        /// <summary>
        /// order_index follows the same zero-omitting rule under tag 5.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(0)]
        [ProtoMember(5, IsRequired = false, Name = @"order_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int order_index
        {
            get { return _order_index; }
            set { _order_index = value; }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, ProtoContract(Name=@"MsgGetOfflinePay_CS")]
    public partial class MsgGetOfflinePay_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Both fields are required here.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgGetOfflinePay_CS>("MsgGetOfflinePay_CS");
        public uint MsgID { get { return __msg_id; } }
        private int _client_msg;
        private int _player_id;


        [ProtoMember(1, IsRequired = true, Name=@"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int client_msg
        {
            get { return _client_msg; }
            set
            {
                _client_msg = value;
            }
        }

        /// <summary>
        /// Unlike the optional player_id in MsgPay_CS, this one is always sent, so 0 goes out as
        /// 0x10 0x00.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

    //MsgPay_CS
    [global::System.Serializable, ProtoContract(Name = @"MsgPay_CS")]
    public partial class MsgPay_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Three required ints and one optional one.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgPay_CS>("MsgPay_CS");
        public uint MsgID { get { return __msg_id; } }
        private int _client_msg;
        private int _player_id;
        private int _platform;
        private int _pay_id;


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
        /// Optional here, so a request may leave player_id off entirely and still read back as 0.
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

        [ProtoMember(3, IsRequired = true, Name = @"platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int platform
        {
            get { return _platform; }
            set
            {
                _platform = value;
            }
        }

        /// <summary>
        /// pay_id sits under tag 4 with key byte 0x20, which is (4 &lt;&lt; 3) | 0.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"pay_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pay_id
        {
            get { return _pay_id; }
            set
            {
                _pay_id = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //MsgPayOrder_SC
    [global::System.Serializable, ProtoContract(Name = @"MsgPayOrder_SC")]
    public partial class MsgPayOrder_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Every field in this contract is required.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgPayOrder_SC>("MsgPayOrder_SC");
        public uint MsgID { get { return __msg_id; } }
        private string _order_id;
        private int _money;
        private string _item_name;


        [ProtoMember(1, IsRequired = true, Name = @"order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string order_id
        {
            get { return _order_id; }
            set
            {
                _order_id = value;
            }
        }

        /// <summary>
        /// money is an int varint here: 600 becomes 0x10 0xD8 0x04, which is 600 split into the
        /// 7-bit groups 88 (with its continuation bit set) and 4.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int money
        {
            get { return _money; }
            set
            {
                _money = value;
            }
        }

        [ProtoMember(3, IsRequired = true, Name = @"item_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string item_name
        {
            get { return _item_name; }
            set
            {
                _item_name = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //MsgPayOrderWait_CS
    [global::System.Serializable, ProtoContract(Name = @"MsgPayOrderWait_CS")]
    public partial class MsgPayOrderWait_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Same tag layout as MsgWxPrePay_CS: required client_msg, optional player_id and required
        /// order_id.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgPayOrderWait_CS>("MsgPayOrderWait_CS");
        public uint MsgID { get { return __msg_id; } }
        private int _client_msg;
        private int _player_id;
        private string _order_id;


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
        /// When player_id is 0, only tags 1 and 3 appear in the serialized body.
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

        [ProtoMember(3, IsRequired = true, Name = @"order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string order_id
        {
            get { return _order_id; }
            set
            {
                _order_id = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //MsgPayOrderOK_SC
    [global::System.Serializable, ProtoContract(Name = @"MsgPayOrderOK_SC")]
    public partial class MsgPayOrderOK_SC : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Both fields are required, so player_id is written even when it is 0.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgPayOrderOK_SC>("MsgPayOrderOK_SC");
        public uint MsgID { get { return __msg_id; } }
        private int _player_id;
        private string _order_id;


        [ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set
            {
                _player_id = value;
            }
        }

        [ProtoMember(2, IsRequired = true, Name = @"order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string order_id
        {
            get { return _order_id; }
            set
            {
                _order_id = value;
            }
        }

        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //MsgWxPrePay_CS
    [global::System.Serializable, ProtoContract(Name = @"MsgWxPrePay_CS")]
    public partial class MsgWxPrePay_CS : global::ProtoBuf.IMessage, global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Its fields, tags and formats match MsgPayOrderWait_CS exactly, so equal values serialize
        /// to identical bytes. Only MsgID tells the two messages apart.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<MsgWxPrePay_CS>("MsgWxPrePay_CS");
        public uint MsgID { get { return __msg_id; } }
        private int _client_msg;
        private int _player_id;
        private string _order_id;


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
        /// Optional with DefaultValue(0), like player_id in the other requests in this file.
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

        [ProtoMember(3, IsRequired = true, Name = @"order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string order_id
        {
            get { return _order_id; }
            set
            {
                _order_id = value;
            }
        }

        /// <summary>
        /// Keeps any tags not declared above so they are written back out unchanged.
        /// </summary>
        IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

#pragma warning restore 1591
#endregion
