using UnityEngine;

/// <summary>
/// Turns this object to face the main camera every frame.
/// </summary>
public class Destask : MonoBehaviour {
	public Transform target;
	public Transform mTrans;
	// Use this for initialization
	void Start () {
		target=plane_smothfollow.instance.mainCam.transform;
		mTrans=transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Skips turning once the camera is gone.
		if(target!=null)
			mTrans.LookAt(target);
	}
}
