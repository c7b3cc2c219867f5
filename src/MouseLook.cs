/*
 * Turns the object from mouse movement each frame. MouseXAndY adds horizontal input to the current
 * yaw and pitches by an accumulated, clamped vertical angle. MouseX only yaws and MouseY only
 * pitches, also with the clamp.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;

    /// <summary>
    /// Accumulated pitch kept within minimumY to maximumY; it starts at 0 and ignores the object's
    /// starting pitch.
    /// </summary>
    float rotationY = 0F;

    void Update ()
    {
        if (axes == RotationAxes.MouseXAndY)
        {
			Vector3 oldeulerAngles = transform.localEulerAngles;
			// Yaw is read back from the transform each frame rather than accumulated in a field.
			float r=oldeulerAngles.y+Input.GetAxis("Mouse X") * sensitivityX;
			
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			// Pitch is negated so moving the mouse up tilts the view up, and roll is forced to 0.
			transform.localEulerAngles = new Vector3(-rotationY, r, 0);
        }
        else if (axes == RotationAxes.MouseX)
        {
            transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
        }
        else
        {
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
        }
    }

    void Start ()
    {
        // Make the rigid body not change rotation
        if (rigidbody)
            rigidbody.freezeRotation = true;
    }
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
}
