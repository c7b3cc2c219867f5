using UnityEngine;

/// <summary>
/// Example script showing how to spin a target object when the object you're dragging gets pressed.
/// </summary>

[AddComponentMenu("NGUI/Examples/Spin With Mouse")]
public class SpinWithMouse : MonoBehaviour
{
	/// <summary>
	/// Object that will be rotated.
	/// </summary>

	public Transform target;
	/// <summary>
	/// Speed of the spin motion.
	/// </summary>

	public float speed = 1f;

	Transform mTrans;

	void Start () { mTrans = transform; }

	/// <summary>
	/// Spins about the local Y axis by half a degree per unit of x delta times speed, so a delta of
	/// 10 at speed 1 turns -5 degrees.
	/// </summary>
	void OnDrag (Vector2 delta)
	{
		// We want to be the only one doing the dragging, and we don't want to propagate the drag events
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;

		if (target != null)
		{
			// We're now controlling the target
			target.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * target.localRotation;
		}
		else
		{
			// We're now controlling our own object
			mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * mTrans.localRotation;
		}
	}
}
