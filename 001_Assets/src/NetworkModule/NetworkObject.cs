/*
 * A scene component that drives NetworkSystem: it runs its loop once per frame and shuts it down
 * when the application quits.
 */
using UnityEngine;
using lib.singleton;


namespace NetworkModule
{
    //脚本载体，用于绑定到场景中的对象上
    class NetworkObject : MonoBehaviour
    {
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // The network loop runs only while this component is active in the scene.
            NetworkSystem.instance.RunLoop();
        }

        void OnApplicationQuit()
        {
            NetworkSystem.instance.CloseSystem();
        }
    }
}
