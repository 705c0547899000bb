using UnityEngine;
using lib.utils;
using lib.identity;
using lib.connector.client;
using lib.connector.net.msg;
using lib.callback;
using lib.staticdata;
using lib.exportmsg;
using lib.Log;
using lib.singleton;
using lib.tick;
using lib.Manager;
using lib.msgpacket;

//信号质量检测
public class GameServerPing : Singleton<GameServerPing>
{
    public GameServerPing()
    {
    }
    
    /// <summary>
    /// Empty; calling it has no effect.
    /// </summary>
    public void Update()
    {
        
    }
}
