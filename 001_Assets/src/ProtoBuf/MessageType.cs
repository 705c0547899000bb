/*
 * Maps a numeric id, computed by CrcEncrypt.Crc32.GetCRC32 from a message name, to the registered
 * type, so an incoming id can be turned back into a Type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ProtoBuf
{
    public class MessageType
    {
        static Dictionary<uint, Type> m_mapMsgType = new Dictionary<uint, Type> ();

        public static uint RegisterMsg<T> ( string strName ) where T : IExtensible, new()
        {
            uint msgId = CrcEncrypt.Crc32.GetCRC32 ( strName );
            // If the id is already taken, whether by a repeated name or a colliding one, the first
            // type stays registered and the caller receives 0.
            if ( m_mapMsgType.ContainsKey ( msgId ) )
            {
                Debug.Log ( "Can't register same message twice!! msg id:" + msgId );
                return 0;
            }
            m_mapMsgType[msgId] = typeof( T );
            return msgId;
        }

        public static Type GetMsgType ( uint idMsg )
        {
            if ( !m_mapMsgType.ContainsKey ( idMsg ) )
            {
                return null;
            }
            return m_mapMsgType[idMsg];
        }
    }
}
