/*
 * Network settings: the ids used to pick a server connection, sizes for headers and messages, and
 * the number of requests that can await a reply at once.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NetworkModule
{
    class NetworkDefine
    {
        //---------------------网络管理相关---------------------

        //db读取套接口的等待
        public const int READ_WAIT = 10;

        //消息最大长度
        public const int MAX_MSG_LENGTH = 4096;

        //login服务器
        public const int LOGIN_SERVER = 1;
        //游戏服务器
        public const int GAME_SERVER = 2;
        //聊天服务器
        public const int CHAT_SERVER = 3;

        public const int MATCH_SERVER = 4;

        //最大应答等待数
        public const int MAX_RESPONSE_WAIT = 10;

        //应答连接头长度
        public const int ONE_HEAD_LENGTH = 4;
        //消息头长度
        public const int MSG_HEAD_LENGTH = 8;


        public const int UDP_PASSWORD_LEN = 32;

        public static string LOGIN_SERVER_ADDR = "172.16.10.193";

        public static int LOGIN_SERVER_PORT = 10001;

        /// <summary>
        /// Fixed ports keyed by server id; only the match server has an entry.
        /// </summary>
        public static Dictionary<int, int> m_dicPort = new Dictionary<int, int>()
       {
           {MATCH_SERVER,2000},
       };
    }
}
