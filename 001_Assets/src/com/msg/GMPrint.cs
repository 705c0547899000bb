/*
 * protobuf-net contract carrying one string field, number 1 on the wire, with the registered
 * message id exposed through MsgID.
 */
using System;
using ProtoBuf;
using com.msg;
namespace com.msg{
	/// <summary>
	/// Text the server prints for a GM command; the client writes it to the log.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name = @"GMPrint")]
	public class GMPrint : global::ProtoBuf.IMessage
	{
        public uint MsgID
        {
            get 
            {
                return __msg_id;
            }
        }
		private string _print = "";
		/// <summary>
		/// Starts as "". An empty text is not written, and a missing field reads back as "" rather
		/// than null, so a message read from the wire needs no null check here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"print", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string print
		{
			get { return _print; }
			set { _print = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		public static uint __msg_id = global::ProtoBuf.MessageType.RegisterMsg<GMPrint>(@"GMPrint");
		
		IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
