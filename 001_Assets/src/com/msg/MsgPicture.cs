/*
 * Declares protobuf-net contracts for moving images: _CS and _SC pairs for upload and for
 * download, plus MsgUploadImageOK_CS. MsgUploadImage_CS carries its image data as a repeated
 * string field, while MsgUploadImageOK_CS and MsgDownloadImage_CS each carry a single string at
 * the same tag 3. Both _SC types return an image name at tag 1, followed by either an upload token
 * or a download URL at tag 2. Each type registers its own name through MessageType.RegisterMsg to
 * get the id that MsgID returns, and keeps an IExtension slot for fields it does not declare.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.msg
{
	/// <summary>
	/// 上传图片
	/// </summary>
	[Serializable, ProtoContract(Name="MsgUploadImage_CS")]
	public class MsgUploadImage_CS : IMessage, IExtensible
	{
		public MsgUploadImage_CS() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<MsgUploadImage_CS>("MsgUploadImage_CS");

		private IExtension extensionObject;
		private int _client_msg;
		private int _image_type;
		/// <summary>
		/// Readonly and created up front, so image_data is never null; the property has no setter,
		/// so protobuf-net adds decoded entries to this same list and callers fill it with Add.
		/// </summary>
		private readonly List<string> _image_data = new List<string>();

		[ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = DataFormat.TwosComplement)]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		/// <summary>
		/// image_type is an open int: nothing here limits its range, so whatever numbering sender
		/// and receiver agree on passes through unchecked.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"image_type", DataFormat = DataFormat.TwosComplement)]
		public int image_type
		{
			get { return _image_type; }
			set { _image_type = value; }
		}
		/// <summary>
		/// Not marked required: an empty list writes nothing at all, so a receiver sees zero
		/// entries rather than a missing-field error.
		/// </summary>
		[ProtoMember(3, Name = @"image_data", DataFormat = DataFormat.Default)]
		public List<string> image_data
		{
			get { return _image_data; }
		}

		/// <summary>
		/// Returns the per-instance extension store, creating it only when createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
	/// <summary>
	/// Both fields are required strings with no initializer, so a fresh instance holds null in each
	/// until a caller or the deserializer sets them.
	/// </summary>
	[Serializable, ProtoContract(Name="MsgUploadImage_SC")]
	public class MsgUploadImage_SC : IMessage, IExtensible
	{
		public MsgUploadImage_SC() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<MsgUploadImage_SC>("MsgUploadImage_SC");

		private IExtension extensionObject;
		private string _image_name;
		private string _upload_token;

		[ProtoMember(1, IsRequired = true, Name = @"image_name", DataFormat = DataFormat.Default)]
		public string image_name
		{
			get { return _image_name; }
			set { _image_name = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"upload_token", DataFormat = DataFormat.Default)]
		public string upload_token
		{
			get { return _upload_token; }
			set { _upload_token = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// 上传图片成功
	/// </summary>
	[Serializable, ProtoContract(Name="MsgUploadImageOK_CS")]
	public class MsgUploadImageOK_CS : IMessage, IExtensible
	{
		public MsgUploadImageOK_CS() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<MsgUploadImageOK_CS>("MsgUploadImageOK_CS");

		private IExtension extensionObject;
		private int _client_msg;
		private int _image_type;
		/// <summary>
		/// Starts as "" to match the DefaultValue attribute below; protobuf-net skips writing a
		/// value equal to that default, so an empty image_data is left off the wire and an absent
		/// field reads back as "" rather than null.
		/// </summary>
		private string _image_data = "";

		[ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = DataFormat.TwosComplement)]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"image_type", DataFormat = DataFormat.TwosComplement)]
		public int image_type
		{
			get { return _image_type; }
			set { _image_type = value; }
		}
		/// <summary>
		/// Unlike image_data in MsgUploadImage_CS, this is one optional string rather than a list,
		/// although both use tag 3; the two encodings are not compatible.
		/// </summary>
		[DefaultValue("")]
		[ProtoMember(3, IsRequired = false, Name = @"image_data", DataFormat = DataFormat.Default)]
		public string image_data
		{
			get { return _image_data; }
			set { _image_data = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	/// <summary>
	/// 下载图象
	/// </summary>
	[Serializable, ProtoContract(Name="MsgDownloadImage_CS")]
	public class MsgDownloadImage_CS : IMessage, IExtensible
	{
		public MsgDownloadImage_CS() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<MsgDownloadImage_CS>("MsgDownloadImage_CS");

		private IExtension extensionObject;
		private int _client_msg;
		private int _image_type;
		/// <summary>
		/// Required but without an initializer, unlike the optional image_data of
		/// MsgUploadImageOK_CS, so it stays null until it is set.
		/// </summary>
		private string _image_data;

		[ProtoMember(1, IsRequired = true, Name = @"client_msg", DataFormat = DataFormat.TwosComplement)]
		public int client_msg
		{
			get { return _client_msg; }
			set { _client_msg = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"image_type", DataFormat = DataFormat.TwosComplement)]
		public int image_type
		{
			get { return _image_type; }
			set { _image_type = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"image_data", DataFormat = DataFormat.Default)]
		public string image_data
		{
			get { return _image_data; }
			set { _image_data = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
	/// <summary>
	/// Same layout as MsgUploadImage_SC, image_name at tag 1 and a string at tag 2, so the two
	/// decode each other's bytes with the token and the URL swapped in meaning.
	/// </summary>
	[Serializable, ProtoContract(Name="MsgDownloadImage_SC")]
	public class MsgDownloadImage_SC : IMessage, IExtensible
	{
		public MsgDownloadImage_SC() {}
		public uint MsgID { get { return __msg_id; } }
		public static uint __msg_id = MessageType.RegisterMsg<MsgDownloadImage_SC>("MsgDownloadImage_SC");

		private IExtension extensionObject;
		private string _image_name;
		private string _download_url;

		[ProtoMember(1, IsRequired = true, Name = @"image_name", DataFormat = DataFormat.Default)]
		public string image_name
		{
			get { return _image_name; }
			set { _image_name = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"download_url", DataFormat = DataFormat.Default)]
		public string download_url
		{
			get { return _download_url; }
			set { _download_url = value; }
		}

		/// <summary>
		/// Extension store created lazily on request, as in the other types.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}
