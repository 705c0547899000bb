/*
 * One pending request: the sent message, a caller value and the reply callback.
 */
using ProtoBuf;

using lib.callback;

namespace NetworkModule
{
    class IMsgRequest
    {
        public IMessage msgSend;
        public object objParam;

        public lib.callback.Callback<IMessage, object, MsgRecvList> kCallback;
    }
}
