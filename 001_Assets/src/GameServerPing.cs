/*
 * A singleton whose constructor and Update method both have empty bodies.
 */
using UnityEngine;
using lib.utils;
using lib.callback;
using lib.singleton;
using lib.Manager;

//信号质量检测
public class GameServerPing : Singleton<GameServerPing>
{
    public GameServerPing()
    {
    }
    
    public void Update()
    {
        
    }
}
