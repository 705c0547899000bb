/*
 * Turns Unity touch input into MyInput events on each Update. One finger yields began, moved,
 * stationary, ended and canceled calls, plus derived long-press and tap events. Two fingers yield
 * pinch gestures. currentState and rundownTime carry state between frames for tap and long-press
 * detection, and lastDistance holds the previous two-finger spacing.
 */
using Lib.Define;
using lib.singleton;
using UnityEngine;

namespace Assets.Scripts.MyInput
{
	#region PC

    public class MobileTouchEventListener
    {
        private const float LONG_DOWN_TIME = 0.5f;

	    public InputState currentState;
        /// <summary>
        /// Off-screen value used to mark finger positions as unset.
        /// </summary>
        private static Vector2 outer = new Vector2(10000, 10000);
        private Vector2 position1 = outer;
        private Vector2 position2 = outer;
        private Vector2 mousePosition = outer;
        private float lastDistance = 0;
        private float rundownTime = 0;
        private bool twoHandMove = false;
		public void Update()
        {
            // With one finger or none, the pinch baseline is cleared, so the next pinch starts
            // fresh.
            if (Input.touches.Length <= 1)
            {
                if (lastDistance != 0)
                    lastDistance = 0;

                position1 = outer;
                position2 = outer;
            }
            if (Input.touches.Length == 1)
            {
                Touch _currentTouch = Input.touches[0];
                if (_currentTouch.phase == TouchPhase.Began)
                {
                    rundownTime = 0;
                    currentState = InputState.Ended;
                    Singleton<MyInput>.instance.OnBegan(_currentTouch.position);
                }
                else if (_currentTouch.phase == TouchPhase.Moved)
                {
                    currentState = InputState.Moved;
                    Singleton<MyInput>.instance.OnMoved(new Vector4(_currentTouch.position.x, _currentTouch.position.y, _currentTouch.deltaPosition.x, _currentTouch.deltaPosition.y));
                    // rundownTime grows only in Stationary frames; once it reaches 0.5 s, every
                    // later Moved or Stationary frame of the same touch fires OnLongDownEvent
                    // again.
                    if (rundownTime >= LONG_DOWN_TIME)
                    {
                        Singleton<MyInput>.instance.OnLongDownEvent(_currentTouch.position);
                    }
                }
                else if (_currentTouch.phase == TouchPhase.Stationary)
                {
                    Singleton<MyInput>.instance.OnStationary(_currentTouch.position);
                    rundownTime += Time.deltaTime;
                    if (rundownTime >= LONG_DOWN_TIME)
                    {
                        Singleton<MyInput>.instance.OnLongDownEvent(_currentTouch.position);
                    }
                }
                else if (_currentTouch.phase == TouchPhase.Ended)
                {
                    Singleton<MyInput>.instance.OnEnded(_currentTouch.position);
                    // A tap counts only if no Moved was seen since this touch began. currentState is
                    // reset on Began, so the state from the previous touch does not apply.
                    if (currentState != InputState.Moved)
                        Singleton<MyInput>.instance.OnNoMoveOnClickEvent(_currentTouch.position);
                    currentState = InputState.Ended;
                }
                else if (_currentTouch.phase == TouchPhase.Canceled)
                {
                    // Canceled leaves currentState as it is; the next Began resets it.
                    Singleton<MyInput>.instance.OnCanceled(_currentTouch.position);
                }
            }
            else if (Input.touches.Length == 2)
            {
                // Any finger moving during a pinch sets the state to Moved, which lasts until the
                // next Began, so lifting to one finger and releasing is not a tap. With three or
                // more fingers neither branch runs.
                if (Input.touches[0].phase == TouchPhase.Moved || Input.touches[1].phase == TouchPhase.Moved)
                {
                    currentState = InputState.Moved;
                }
                if (Input.touches[0].phase == TouchPhase.Moved || Input.touches[1].phase == TouchPhase.Moved)
                {
                    float distance = (Input.touches[0].position - Input.touches[1].position).magnitude;
                    // The first moving frame only records a baseline. After that, x is 1 when the
                    // fingers spread and 0 otherwise, and y is the old distance minus the new one;
                    // for example, going from 100 to 120 gives (1, -20).
                    if (lastDistance != 0)
                    {
                        Singleton<MyInput>.instance.OnGesture(new Vector2(lastDistance < distance && lastDistance != distance ? 1 : 0, lastDistance - distance));
                    }
                    lastDistance = distance;
                }
            }
        }
	}

	#endregion
}
