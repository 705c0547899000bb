using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	/// <summary>
	/// Login server's answer inside a login or create-role reply: ret_code 0 is success, any other
	/// code comes with ret_string for the player. data_string carries extra data (the platform uid
	/// after a platform login).
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"LoginResult")]
	public class LoginResult : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _ret_code = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ret_code
		{
			get { return _ret_code; }
			set { _ret_code = value; }
		}
		private string _ret_string = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ret_string", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string ret_string
		{
			get { return _ret_string; }
			set { _ret_string = value; }
		}
		private string _data_string = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"data_string", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string data_string
		{
			get { return _data_string; }
			set { _data_string = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<LoginResult>(@"LoginResult");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
