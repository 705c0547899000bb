using UnityEngine;



namespace Scripts.CYRARIX
{
    // Clss for interaction with android component
    public class UnityCallAndroid
    {
        /// <summary>
        /// Call java method of current context
        /// </summary>
        /// <param name="funcName"></param>
        /// <param name="args"></param>
        public static void Call(string funcName, params object[] args)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                jo.Call(funcName, args);
            }
        }
    }
}
