// Stand-in for NGUI's UICamera: delivers the player's touches (typed commands) to UI objects: sets currentTouch, calls the object's UIEventListener delegates and sends OnClick/OnPress/OnDrag, as NGUI does on a device.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject pressed;
		public ClickNotification clickNotification = ClickNotification.Always;
		internal int finger;
	}

	// A release after a drag longer than this (pixels) is not a click.
	const float clickDragThreshold = 10f;

	// Each finger on the screen has its own touch, held from its press to its release, keyed by the object pressed.
	static Dictionary<GameObject, MouseOrTouch> sHeld = new Dictionary<GameObject, MouseOrTouch>();

	public static MouseOrTouch currentTouch;

	// A touch lands only on an active, visible object whose collider (if it has one) is enabled; as in NGUI,
	// a widget's final alpha is its own times its parents'.
	static bool Touchable(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		float alpha = 1f;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UIWidget w = t.GetComponent<UIWidget>();
			if (w != null) alpha *= w.alpha;
			UIPanel p = t.GetComponent<UIPanel>();
			if (p != null) alpha *= p.alpha;
		}
		if (alpha < 0.001f) return false;
		Collider c = go.GetComponent<Collider>();
		return c == null || c.enabled;
	}

	// The finger is Input's touch too, as the phone's screen gives it.
	static void SetInput(MouseOrTouch touch, TouchPhase phase)
	{
		Input.SetTouch(new Touch { fingerId = touch.finger, position = touch.pos, deltaPosition = touch.delta, phase = phase });
	}

	public static void Click(GameObject go)
	{
		if (!Touchable(go)) return;
		currentTouch = new MouseOrTouch { pressed = go };
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener != null && listener.onClick != null) listener.onClick(go);
		if (go != null) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		currentTouch = null;
	}

	public static void Press(GameObject go, bool pressed)
	{
		MouseOrTouch touch;
		if (pressed)
		{
			if (!Touchable(go)) return;
			BoxCollider box = go.GetComponent<BoxCollider>();
			touch = new MouseOrTouch { pos = box != null ? (Vector2)box.center : Vector2.zero, pressed = go };
			sHeld.Remove(go);
			while (sHeld.Values.Any(t => t.finger == touch.finger)) touch.finger++;
			sHeld[go] = touch;
			SetInput(touch, TouchPhase.Began);
		}
		else if (go == null || !sHeld.TryGetValue(go, out touch)) return;

		currentTouch = touch;
		SetScrollViewPress(go, pressed);
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener != null && listener.onPress != null) listener.onPress(go, pressed);
		if (go != null) go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
		currentTouch = null;

		if (!pressed)
		{
			bool tap = touch.clickNotification == ClickNotification.Always ||
				(touch.clickNotification == ClickNotification.BasedOnDelta && touch.totalDelta.magnitude <= clickDragThreshold);
			touch.delta = Vector2.zero;
			SetInput(touch, TouchPhase.Ended);
			sHeld.Remove(go);
			touch.pressed = null;
			if (tap) Click(go);
		}
	}

	public static void Drag(GameObject go, Vector2 delta)
	{
		MouseOrTouch touch;
		if (!Touchable(go) || !sHeld.TryGetValue(go, out touch)) return;
		touch.delta = delta;
		touch.pos += delta;
		touch.totalDelta += delta;
		if (touch.clickNotification == ClickNotification.Always && touch.totalDelta.magnitude > clickDragThreshold)
			touch.clickNotification = ClickNotification.BasedOnDelta;
		SetInput(touch, TouchPhase.Moved);
		currentTouch = touch;
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener != null && listener.onDrag != null) listener.onDrag(go, delta);
		if (go != null) go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		currentTouch = null;
	}

	// A press on a scroll view, or on anything inside one, holds the scroll view (UIScrollView.isbepress).
	static void SetScrollViewPress(GameObject go, bool pressed)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UIScrollView sv = t.GetComponent<UIScrollView>();
			if (sv != null) { sv.isbepress = pressed; return; }
		}
	}
}
