using UnityEngine;

public class move : MonoBehaviour {

    public float rotateY_angle ;
    public float rotateX_angle;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Yaw follows the horizontal mouse offset and pitch the inverted vertical offset; joydir
        // is zero when the mouse is outside the circle.
        transform.Rotate(0,newcontroller.joydir.x * rotateY_angle * Time.deltaTime,0);
        transform.Rotate(-newcontroller.joydir.y * rotateX_angle * Time.deltaTime, 0, 0);
	
	}
}
