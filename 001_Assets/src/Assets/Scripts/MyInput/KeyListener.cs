/*
 * Polls a fixed set of twelve keys each time Update is called and forwards their held, pressed and
 * released states to the MyInput singleton.
 */
using lib.singleton;
using UnityEngine;

namespace Assets.Scripts.MyInput
{
    public class KeyListener
    {
        private KeyCode[] mlistKey = new KeyCode[]
        {
            KeyCode.Return, KeyCode.W, KeyCode.A, KeyCode.S, KeyCode.D, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Space, KeyCode.Home, KeyCode.Escape
        };

        public void Update()
        {
            int _KeyNums = mlistKey.Length;
            for (int i = 0; i < _KeyNums; i++)
            {
                // GetKey is also true on the frame a key goes down, so that frame sends OnKey
                // before OnKeyDown.
                if (Input.GetKey(mlistKey[i]))
                {
                    Singleton<MyInput>.instance.OnKey(mlistKey[i]);
                }
                if (Input.GetKeyDown(mlistKey[i]))
                {
                    Singleton<MyInput>.instance.OnKeyDown(mlistKey[i]);
                }
                if (Input.GetKeyUp(mlistKey[i]))
                {
                    Singleton<MyInput>.instance.OnKeyUp(mlistKey[i]);
                }
            }
        }
    }
}
