/*
 * Fills the static waypoints array on Awake with this object's transforms and its children's. In
 * the editor, OnDrawGizmos draws each one as a solid and a wire sphere.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour {
	public bool draw=true;
	public Color WaypointsColor = new Color(1, 0, 0, 1);

	public static Transform[] waypoints; 
	// Use this for initialization
	void Awake () {
 		waypoints = gameObject.GetComponentsInChildren<Transform>();
	}
	
	void OnDrawGizmos(){
		if (draw == true)
		{
		   // Refilling the shared static array here means editor drawing overwrites it. The result
		   // includes this object's own transform.
		   waypoints = gameObject.GetComponentsInChildren<Transform>();

		   foreach(Transform point in waypoints) {
	      	   Gizmos.color = WaypointsColor;
			   Gizmos.DrawSphere(point.position, 1.0f);
			   Gizmos.color = WaypointsColor;
			   Gizmos.DrawWireSphere(point.position, 6.0f);
			}
		}
	
	}
}
