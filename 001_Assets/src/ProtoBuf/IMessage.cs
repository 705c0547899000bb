namespace ProtoBuf
{
    /// <summary>
    /// A network message: a protobuf contract that knows its wire id (see MessageType.RegisterMsg).
    /// </summary>
    public interface IMessage : IExtensible
    {
        uint MsgID { get; }
    }
}
