// Stand-in for NGUI's UICamera: delivers the player's touches (typed commands) to UI objects: sets currentTouch, calls the object's UIEventListener delegates and sends OnClick/OnPress/OnDrag, as NGUI does on a device.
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
	}

	// A release after a drag longer than this (pixels) is not a click.
	const float clickDragThreshold = 10f;

	static readonly MouseOrTouch sTouch = new MouseOrTouch();

	public static MouseOrTouch currentTouch;

	// A touch lands only on an active, visible object whose collider (if it has one) is enabled.
	static bool Touchable(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null && w.alpha < 0.001f) return false;
		Collider c = go.GetComponent<Collider>();
		return c == null || c.enabled;
	}

	public static void Click(GameObject go)
	{
		if (!Touchable(go)) return;
		currentTouch = sTouch;
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener != null && listener.onClick != null) listener.onClick(go);
		if (go != null) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		currentTouch = null;
	}

	public static void Press(GameObject go, bool pressed)
	{
		if (pressed)
		{
			if (!Touchable(go)) return;
			BoxCollider box = go.GetComponent<BoxCollider>();
			sTouch.pos = box != null ? (Vector2)box.center : Vector2.zero;
			sTouch.delta = Vector2.zero;
			sTouch.totalDelta = Vector2.zero;
			sTouch.pressed = go;
			sTouch.clickNotification = ClickNotification.Always;
		}
		else if (go == null) return;

		currentTouch = sTouch;
		SetScrollViewPress(go, pressed);
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener != null && listener.onPress != null) listener.onPress(go, pressed);
		if (go != null) go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);

		if (!pressed)
		{
			bool tap = sTouch.pressed == go && (sTouch.clickNotification == ClickNotification.Always ||
				(sTouch.clickNotification == ClickNotification.BasedOnDelta && sTouch.totalDelta.magnitude <= clickDragThreshold));
			sTouch.pressed = null;
			currentTouch = null;
			if (tap) Click(go);
		}
		else currentTouch = null;
	}

	public static void Drag(GameObject go, Vector2 delta)
	{
		if (!Touchable(go)) return;
		sTouch.delta = delta;
		sTouch.pos += delta;
		sTouch.totalDelta += delta;
		if (sTouch.clickNotification == ClickNotification.Always && sTouch.totalDelta.magnitude > clickDragThreshold)
			sTouch.clickNotification = ClickNotification.BasedOnDelta;
		currentTouch = sTouch;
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
