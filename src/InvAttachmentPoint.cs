using UnityEngine;

/// <summary>
/// This script is meant to be used with the Item system, and can be attached to anything that links children objects to specific points.
/// Whether it's mech armor, or dolls where clothes can be attached -- doesn't matter. This is a simple "find by name" type script.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;
	
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to this attachment point.
	/// NOTE: Unlike Unity's native 'parenting', you will not need to worry about scale being off later on.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the same prefab again returns the existing child. Passing null removes the
		// current child.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// Destroy the previous child object
			if (mChild != null) Destroy(mChild);

			// Instantiate the new child object
			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;

				// Make it a child of this object
				Transform ct = mChild.transform;
				ct.parent = t;
				// Local values are reset after parenting so the child sits exactly at the point,
				// whatever the parent's scale.
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
