// Stand-in for the game's servers: the wire format as the client's NetworkSystem writes and reads it.
// A frame is [u32 msgId][i32 bodyLength][protobuf body], little-endian; the id is the CRC-32 of the
// message's class name, registered by each com.msg class itself (MessageType.RegisterMsg).
using System;
using System.IO;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace GameServer
{
    public static class Wire
    {
        // The id→type map fills only when a message class's statics run: run them all once.
        public static void RegisterAll()
        {
            foreach (Type t in typeof(com.msg.GMPrint).Assembly.GetTypes())
            {
                if (t.Namespace == "com.msg" && typeof(IMessage).IsAssignableFrom(t))
                {
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                }
            }
        }

        public static byte[] Frame(IMessage msg)
        {
            byte[] body = lib.utils.ProtoUtils.Serialize(msg);
            byte[] frame = new byte[8 + body.Length];
            BitConverter.GetBytes(msg.MsgID).CopyTo(frame, 0);
            BitConverter.GetBytes(body.Length).CopyTo(frame, 4);
            body.CopyTo(frame, 8);
            return frame;
        }

        // The message of a frame's id and body, or null for an id no class registered.
        public static IMessage Read(uint msgId, byte[] body, int offset, int length)
        {
            Type type = MessageType.GetMsgType(msgId);
            if (type == null) return null;
            using (MemoryStream stream = new MemoryStream(body, offset, length))
            {
                return (IMessage)lib.utils.ProtoUtils.Deserialize(type, stream);
            }
        }
    }
}
