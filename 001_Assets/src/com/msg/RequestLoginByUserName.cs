/*
 * protobuf-net contract for the account login request, with four optional fields numbered 1–4. The
 * ints travel as varints and the strings as length-prefixed UTF-8. Each field is left out while it
 * equals its default of 0 or "".
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	/// <summary>
	/// Account login request. login_sign is the MD5 of account_name + login_time + MD5(password),
	/// so the password itself never travels.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"RequestLoginByUserName")]
	public class RequestLoginByUserName : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private int _client_msg = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"client_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		private string _account_name = "";
		/// <summary>
		/// Must be the same name that went into login_sign; it is sent as given, with no trimming
		/// here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"account_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string account_name
		{
			get { return _account_name; }
			set { _account_name = value; }
		}
		private int _login_time = default(int);
		/// <summary>
		/// Must be the very value used to compute login_sign, since the sign covers it; a different
		/// login_time gives a sign that no longer matches.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"login_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int login_time
		{
			get { return _login_time; }
			set { _login_time = value; }
		}
		private string _login_sign = "";
		/// <summary>
		/// An empty sign matches the default and is not sent at all.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"login_sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string login_sign
		{
			get { return _login_sign; }
			set { _login_sign = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Type-wide id, set by registration when the class initializes.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<RequestLoginByUserName>(@"RequestLoginByUserName");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
