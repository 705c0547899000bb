/*
 * An empty class whose constructor does nothing.
 */
using UnityEngine;
using NetworkModule;

public class NetMsgCallback
{
    public NetMsgCallback()
    {

    }
}
