/*
 * Turns device input into game events through one shared instance that owns five listeners (keys,
 * mouse, touch, shake and tilt). Each call to Update polls the listeners in a fixed order, and a
 * listener that detects something calls back into this same instance through
 * Singleton<MyInput>.instance. The matching On… method then calls its public delegate field only
 * when a handler is attached, so code with nothing subscribed is never invoked. Subscribers attach
 * to the public delegate fields, which any caller can also overwrite with plain assignment.
 */
using lib.singleton;
using UnityEngine;

namespace Assets.Scripts.MyInput
{
	public class MyInput : Singleton<MyInput>
	{
		public delegate void LongDownEventHandel(Vector2 position);

		public delegate void NoMoveOnClickEventHandel(Vector2 position);

		public delegate void OnBeganEventHandel(Vector2 position);

		public delegate void OnCanceledEventHandel(Vector2 position);

		public delegate void OnDoubleClickEventHandel(Vector2 positon);

		public delegate void OnEndedEventHandel(Vector2 position);

		public delegate void OnGestureEventHandel(bool gesture, float delate);

		public delegate void OnKeyDownEventHandel(KeyCode keyCode);

		public delegate void OnKeyEventHandel(KeyCode keyCode);

		public delegate void OnKeyUpEventHandel(KeyCode keyCode);

		public delegate void OnLongPressKeyEventHandel(KeyCode keyCode);

		public delegate void OnMovedEventHandel(Vector2 position, Vector2 delta);

		public delegate void OnStationaryEventHandel(Vector2 position);

		public delegate void ShakeEventHandel();

		public delegate void TurnHorizontalEventHandel(float x);

		public delegate void TurnVerticalEventHandel(float y);

		/// <summary>
		/// The listeners are created once in the constructor and only driven by Update; they hold
		/// their own state between frames, such as the shake window and the cooldown.
		/// </summary>
		private MobileTouchEventListener mobileTouchEventListener;

		private PCMouseListener pcMouseListener;

		private KeyListener keyListener;

		private TurnAroundListener turnAroundListener;

		private ShakeListener shakeListener;

		public MyInput()
		{
			turnAroundListener = new TurnAroundListener();
			shakeListener = new ShakeListener();
			keyListener = new KeyListener();
			mobileTouchEventListener = new MobileTouchEventListener();
			pcMouseListener = new PCMouseListener();
		}

		/// <summary>
		/// Public delegate fields rather than events: += adds a handler, but = replaces every
		/// handler already attached.
		/// </summary>
		public OnBeganEventHandel onBeganEvent;



		public OnMovedEventHandel onMovedEvent;

		public OnStationaryEventHandel onStationaryEvent;

		public OnEndedEventHandel onEndedEvent;

		public OnCanceledEventHandel onCanceledEvent;

		public OnGestureEventHandel onGestureEvent;

		public NoMoveOnClickEventHandel noMoveOnClickEvent;

		public OnDoubleClickEventHandel onDoubleClickEvent;

		public LongDownEventHandel longDownEvent;

		public OnKeyDownEventHandel onKeyDownEvent;

		public OnKeyEventHandel onKeyEvent;

		public OnKeyUpEventHandel onKeyUpEvent;

		public OnLongPressKeyEventHandel onLongPressKeyEvent;

		public TurnHorizontalEventHandel turnHorizontalEvent;

		public TurnVerticalEventHandel turnVerticalEvent;

		public ShakeEventHandel shakeEvent;

		/// <summary>
		/// The order fixes the order in which one frame's callbacks fire: key events first, shake
		/// and tilt last.
		/// </summary>
		public void Update()
		{
			keyListener.Update();
			pcMouseListener.Update();
			mobileTouchEventListener.Update();
			shakeListener.Update();
			turnAroundListener.Update();
		}

		public void OnBegan(Vector2 position)
		{
			if (onBeganEvent != null)
			{
				onBeganEvent(position);
			}
		}

		/// <summary>
		/// Position and movement travel packed in one Vector4, with xy as the position and zw as
		/// the delta; for example (100, 200, 3, -4) reaches handlers as position (100, 200) and
		/// delta (3, -4).
		/// </summary>
		public void OnMoved(Vector4 position)
		{
			if (onMovedEvent != null)
			{
				onMovedEvent(new Vector2(position.x, position.y), new Vector2(position.z, position.w));
			}
		}

		public void OnStationary(Vector2 position)
		{
			if (onStationaryEvent != null)
			{
				onStationaryEvent(position);
			}
		}

		public void OnEnded(Vector2 position)
		{
			if (onEndedEvent != null)
			{
				onEndedEvent(position);
			}
		}

		public void OnCanceled(Vector2 position)
		{
			if (onCanceledEvent != null)
			{
				onCanceledEvent(position);
			}
		}

		/// <summary>
		/// The gesture flag is packed into x: only exactly 1 gives true, and y passes through as
		/// the float argument.
		/// </summary>
		public void OnGesture(Vector2 parameters)
		{
			if (onGestureEvent != null)
			{
				onGestureEvent(parameters.x == 1, parameters.y);
			}
		}

		public void OnLongDownEvent(Vector2 position)
		{
			if (longDownEvent != null)
			{
				longDownEvent(position);
			}
		}

		public void OnNoMoveOnClickEvent(Vector2 position)
		{
			if (noMoveOnClickEvent != null)
			{
				noMoveOnClickEvent(position);
			}
		}

		public void OnKeyDown(KeyCode keyCode)
		{
			if (onKeyDownEvent != null)
			{
				onKeyDownEvent(keyCode);
			}
		}

		public void OnKey(KeyCode keyCode)
		{
			if (onKeyEvent != null)
			{
				onKeyEvent(keyCode);
			}
		}

		public void OnKeyUp(KeyCode keyCode)
		{
			if (onKeyUpEvent != null)
			{
				onKeyUpEvent(keyCode);
			}
		}

		public void OnLongPressKey(KeyCode keyCode)
		{
			if (onLongPressKeyEvent != null)
			{
				onLongPressKeyEvent(keyCode);
			}
		}

		public void TurnHorizontalEvent(float x)
		{
			if (turnHorizontalEvent != null)
			{
				turnHorizontalEvent(x);
			}
		}

		public void TurnVerticalEvent(float y)
		{
			if (turnVerticalEvent != null)
			{
				turnVerticalEvent(y);
			}
		}

		/// <summary>
		/// Logs every detected shake, even when no handler is attached.
		/// </summary>
		public void Shake()
		{
			Debug.Log("............Shake..................");
			if (shakeEvent != null)
			{
				shakeEvent();
			}
		}
	}
}
