/*
 * Defines protobuf-net message contracts for competitor info, combat records, share rewards and
 * tasks. Each class maps its properties to field tags through ProtoMember attributes, keeps
 * repeated fields as read-only lists that deserialization appends into, and holds an extension
 * object for fields it does not declare. Each class also gets a uint id from
 * MessageType.RegisterMsg with its contract name during static initialization, and MsgID returns
 * that id. TaskInfo and DoTask carry IndexInfo lists, MsgUpdateTask_SC carries TaskInfo entries,
 * and MsgDoTask_CS carries DoTask entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace com.msg
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CompertitorOnlineInfo")]
    public partial class CompertitorOnlineInfo : global::ProtoBuf.IMessage
    {
        /// <summary>
        /// CompertitorOnlineInfo carries only a repeated dress_list of DressInfo under tag 1. MsgID
        /// reads the static __msg_id, so it is the same for every instance of a class.
        /// </summary>
        public uint MsgID { get { return __msg_id; } }

        /// <summary>
        /// Created with the object and never replaced. With no setter, protobuf-net adds decoded
        /// DressInfo items to this list, and an empty list writes no tag 1 field.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.msg.DressInfo> _dress_list = new global::System.Collections.Generic.List<com.msg.DressInfo>();
        /// <summary>
        /// With the default data format, each DressInfo in a list is written as its own nested,
        /// length-prefixed message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"dress_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.msg.DressInfo> dress_list
        {
            get { return _dress_list; }
        }

        /// <summary>
        /// Stays null until GetExtensionObject is called with createIfMissing set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// An explicit IExtensible implementation, so it is reached only through the interface; the
        /// ref lets the helper store a newly created extension in the field.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        /// <summary>
        /// Runs as part of the type's static initialization, once per class.
        /// </summary>
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<com.msg.CompertitorOnlineInfo>("CompertitorOnlineInfo");
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgCompertitorInfo_SC")]
    public partial class MsgCompertitorInfo_SC : global::ProtoBuf.IMessage
    {
        /// <summary>
        /// MsgCompertitorInfo_SC pairs a required player_id with optional offline and online info
        /// sub-messages.
        /// </summary>
        public uint MsgID { get { return __msg_id; } }


        private int _player_id;
        /// <summary>
        /// TwosComplement writes the int as a plain varint: small non-negative ids take few bytes,
        /// while any negative id takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Optional, with a DefaultValue of null: a null offline_info is left out of the output and
        /// stays null after decoding when tag 2 is absent.
        /// </summary>
        private com.msg.CompertitorOfflineInfo _offline_info = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"offline_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public com.msg.CompertitorOfflineInfo offline_info
        {
            get { return _offline_info; }
            set { _offline_info = value; }
        }
        private com.msg.CompertitorOnlineInfo _online_info = null;
        /// <summary>
        /// Follows the same rule as offline_info, under tag 3. The two fields are independent, so a
        /// message may carry both, either or neither.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"online_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public com.msg.CompertitorOnlineInfo online_info
        {
            get { return _online_info; }
            set { _online_info = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<com.msg.MsgCompertitorInfo_SC>("MsgCompertitorInfo_SC");
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RecordData")]
    public partial class RecordData : global::ProtoBuf.IMessage
    {
        /// <summary>
        /// RecordData bundles one MsgCombatOnline_SC with an ordered list of CombatFrameInfo
        /// frames.
        /// </summary>
        public uint MsgID { get { return __msg_id; } }


        /// <summary>
        /// Tag 1 holds a whole MsgCombatOnline_SC as a nested, length-prefixed message.
        /// </summary>
        private com.msg.MsgCombatOnline_SC _CombatOnline = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"CombatOnline", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public com.msg.MsgCombatOnline_SC CombatOnline
        {
            get { return _CombatOnline; }
            set { _CombatOnline = value; }
        }
        /// <summary>
        /// Frames keep stream order: each decoded tag 2 item is appended, so list order matches the
        /// order the frames were written.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.msg.CombatFrameInfo> _Frames = new global::System.Collections.Generic.List<com.msg.CombatFrameInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"Frames", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.msg.CombatFrameInfo> Frames
        {
            get { return _Frames; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<com.msg.RecordData>("RecordData");
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgShareReward_WS")]
    public partial class MsgShareReward_WS : global::ProtoBuf.IMessage
    {
        /// <summary>
        /// MsgShareReward_WS has five required fields, tags 1 to 5: three ints and two strings.
        /// </summary>
        public uint MsgID { get { return __msg_id; } }


        private int _player_id;
        /// <summary>
        /// Because it is required, protobuf-net writes this field even when its value is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private int _reward_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int reward_id
        {
            get { return _reward_id; }
            set { _reward_id = value; }
        }
        private int _time;
        /// <summary>
        /// A required signed int; as a varint, a value of 300 takes two bytes and 0 takes one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// The string fields start null; on the wire, tags 4 and 5 are length-prefixed UTF-8.
        /// </summary>
        private string _player_ip;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"player_ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string player_ip
        {
            get { return _player_ip; }
            set { _player_ip = value; }
        }
        private string _sign;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sign
        {
            get { return _sign; }
            set { _sign = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<com.msg.MsgShareReward_WS>("MsgShareReward_WS");
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgShareReward_CS")]
    public partial class MsgShareReward_CS : global::ProtoBuf.IMessage
    {
        /// <summary>
        /// MsgShareReward_CS has one optional player_id, numbered tag 2; no field of this contract
        /// uses tag 1.
        /// </summary>
        public uint MsgID { get { return __msg_id; } }


        /// <summary>
        /// Because DefaultValue is 0, a player_id of 0 is not written, and a decoded message
        /// without tag 2 reads back 0.
        /// </summary>
        private int _player_id = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<com.msg.MsgShareReward_CS>("MsgShareReward_CS");
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgShareReward_SC")]
    public partial class MsgShareReward_SC : global::ProtoBuf.IMessage
    {
        /// <summary>
        /// MsgShareReward_SC holds four required int fields: url_reward and download_reward, plus
        /// their _all counterparts.
        /// </summary>
        public uint MsgID { get { return __msg_id; } }

        /// <summary>
        /// Required, so each of the four is written even when it is zero, unlike the optional
        /// player_id in MsgShareReward_CS.
        /// </summary>
        private int _url_reward;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"url_reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int url_reward
        {
            get { return _url_reward; }
            set { _url_reward = value; }
        }
        private int _download_reward;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"download_reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int download_reward
        {
            get { return _download_reward; }
            set { _download_reward = value; }
        }
        private int _url_reward_all;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"url_reward_all", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int url_reward_all
        {
            get { return _url_reward_all; }
            set { _url_reward_all = value; }
        }
        private int _download_reward_all;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"download_reward_all", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int download_reward_all
        {
            get { return _download_reward_all; }
            set { _download_reward_all = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<com.msg.MsgShareReward_SC>("MsgShareReward_SC");
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"IndexInfo")]
    public partial class IndexInfo : global::ProtoBuf.IMessage
    {
        /// <summary>
        /// IndexInfo pairs a required int index with a repeated list of strings; TaskInfo and
        /// DoTask hold lists of it as task_data.
        /// </summary>
        public uint MsgID { get { return __msg_id; } }

        private int _index;
        /// <summary>
        /// The index is required and written even when 0; any negative value takes ten bytes on the
        /// wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        /// <summary>
        /// Each entry is written as its own tag 2 field, in list order; an empty list writes no tag
        /// 2 at all.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _data = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(2, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> data
        {
            get { return _data; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<com.msg.IndexInfo>("IndexInfo");
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TaskInfo")]
    public partial class TaskInfo : global::ProtoBuf.IMessage
    {
        /// <summary>
        /// TaskInfo has four required ints under tags 1 to 4, followed by repeated IndexInfo
        /// entries in task_data under tag 5.
        /// </summary>
        public uint MsgID { get { return __msg_id; } }

        private int _task_id;
        /// <summary>
        /// task_id has the same tag and type as DoTask.task_id, but the two classes are separate
        /// contracts.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"task_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int task_id
        {
            get { return _task_id; }
            set { _task_id = value; }
        }
        /// <summary>
        /// task_state and accept_cnt are plain ints; this class checks no range or meaning for
        /// their values.
        /// </summary>
        private int _task_state;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"task_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int task_state
        {
            get { return _task_state; }
            set { _task_state = value; }
        }
        /// <summary>
        /// accept_time is a 32-bit signed int, so it holds values from -2147483648 to 2147483647.
        /// </summary>
        private int _accept_time;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"accept_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int accept_time
        {
            get { return _accept_time; }
            set { _accept_time = value; }
        }
        private int _accept_cnt;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"accept_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int accept_cnt
        {
            get { return _accept_cnt; }
            set { _accept_cnt = value; }
        }
        /// <summary>
        /// Each IndexInfo is a nested, length-prefixed message under tag 5, one field per entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.msg.IndexInfo> _task_data = new global::System.Collections.Generic.List<com.msg.IndexInfo>();
        [global::ProtoBuf.ProtoMember(5, Name = @"task_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.msg.IndexInfo> task_data
        {
            get { return _task_data; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<com.msg.TaskInfo>("TaskInfo");
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgDoTask_CS")]
    public partial class MsgDoTask_CS : global::ProtoBuf.IMessage
    {
        /// <summary>
        /// MsgDoTask_CS holds a required client_msg int and a list of DoTask entries under tag 2.
        /// </summary>
        public uint MsgID { get { return __msg_id; } }

        /// <summary>
        /// A required tag 1 int that is always written, including when it is 0.
        /// </summary>
        private int _client_msg;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int client_msg
        {
            get { return _client_msg; }
            set { _client_msg = value; }
        }
        /// <summary>
        /// One message can carry several DoTask entries; they are encoded in list order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.msg.DoTask> _task_list = new global::System.Collections.Generic.List<com.msg.DoTask>();
        [global::ProtoBuf.ProtoMember(2, Name = @"task_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.msg.DoTask> task_list
        {
            get { return _task_list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<com.msg.MsgDoTask_CS>("MsgDoTask_CS");
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DoTask")]
    public partial class DoTask : global::ProtoBuf.IMessage
    {
        /// <summary>
        /// DoTask holds a task id and an action int, both required, plus IndexInfo data under tag
        /// 3.
        /// </summary>
        public uint MsgID { get { return __msg_id; } }

        private int _task_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"task_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int task_id
        {
            get { return _task_id; }
            set { _task_id = value; }
        }
        /// <summary>
        /// A required tag 2 int; this class places no limit on its values.
        /// </summary>
        private int _action;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int action
        {
            get { return _action; }
            set { _action = value; }
        }
        /// <summary>
        /// Here task_data uses tag 3, while in TaskInfo the same list type is tag 5. Tags are per
        /// contract, so the numbers need not match.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.msg.IndexInfo> _task_data = new global::System.Collections.Generic.List<com.msg.IndexInfo>();
        [global::ProtoBuf.ProtoMember(3, Name = @"task_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.msg.IndexInfo> task_data
        {
            get { return _task_data; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<com.msg.DoTask>("DoTask");
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgUpdateTask_SC")]
    public partial class MsgUpdateTask_SC : global::ProtoBuf.IMessage
    {
        /// <summary>
        /// MsgUpdateTask_SC carries only a repeated TaskInfo list under tag 1, so an instance with
        /// no tasks encodes as zero bytes.
        /// </summary>
        public uint MsgID { get { return __msg_id; } }

        /// <summary>
        /// A read-only list with no setter: callers fill it through the getter with Add or AddRange
        /// rather than assigning a new list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.msg.TaskInfo> _task_list = new global::System.Collections.Generic.List<com.msg.TaskInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"task_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.msg.TaskInfo> task_list
        {
            get { return _task_list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<com.msg.MsgUpdateTask_SC>("MsgUpdateTask_SC");
    }

}
