using UnityEngine;

[AddComponentMenu("NGUI/Examples/Look At Target")]
public class LookAtTarget : MonoBehaviour
{
	public int level;
	public Transform target;
	public float speed = 8f;

	Transform mTrans;

	void Start () { mTrans = transform; }

	void LateUpdate ()
	{
		if (target != null)
		{
			// Direction to the target
			Vector3 dir = target.position - mTrans.position;
			float mag = dir.magnitude;

			// LookRotation needs a usable direction, so a target closer than 0.001 is skipped. The
			// Slerp factor is clamped to 1, so a long frame turns fully at once.
			if (mag > 0.001f)
			{
				// Rotation that would be needed to face the target
				Quaternion rot = Quaternion.LookRotation(dir);

				// Smooth out the current rotation
				mTrans.rotation = Quaternion.Slerp(mTrans.rotation, rot, Mathf.Clamp01(speed * Time.deltaTime));
			}
		}
	}
}
