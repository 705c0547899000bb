/*
 * Converts protobuf-net messages to and from bytes.
 */
using ProtoBuf;
using System;
using System.IO;

#pragma warning disable 1591
namespace lib.utils
{
    public class ProtoUtils
    {
        /// <summary>
        /// 序列化消息
        /// </summary>
        public static byte[] Serialize(IMessage _msg)
        {
            byte[] buffer = null;
            using (MemoryStream ms = new MemoryStream())
            {
                // The whole message is written to a temporary stream and copied out as a new
                // array.
                Serializer.Serialize(ms, _msg);
                buffer = ms.ToArray();
            }
            return buffer;
        }

            //! 反序列化
        static public object Deserialize( Type type, Stream source )
        {
            // Passing null as the existing value makes the default type model create a new
            // instance of the given type; the caller keeps ownership of the stream.
            return ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize( source, null, type );
        }
    }
}
