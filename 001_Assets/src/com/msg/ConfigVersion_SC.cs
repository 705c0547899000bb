/*
 * Holds a config name string and an integer version as a two-field protobuf-net message. Both
 * fields are marked required, so they are written even when the version is 0.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"ConfigVersion_SC")]
	public class ConfigVersion_SC : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private string _config;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"config", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string config
		{
			get { return _config; }
			set { _config = value; }
		}
		private int _version;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int version
		{
			get { return _version; }
			set { _version = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Assigned when the static field is first read. The MsgID getter returns it, so each
		/// instance shares one id tied to the contract name.
		/// </summary>
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<ConfigVersion_SC>(@"ConfigVersion_SC");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
