/*
 * Holds a bullet's settings and target; InviewPos tests only that a point lies in front of the
 * main camera (screen z above 0), not that it is on screen.
 */
using UnityEngine; 

public class BulletController : MonoBehaviour {
    public BULLET_TYPE bullettype;
    public int parent;
	public int hitDamage;
	public int penetrationVal;
	public bool isplayerbullet;
	public float movespeed;
 
    public AIController targetAI;
	public Transform targetTra;
	
	public Transform m_transform;

	public Vector3 endpos;
	public bool isshot;
	public float shotouttime;
	public int limitedtime;
	public bool InviewPos(Vector3 checkpos){
		if(Camera.mainCamera.WorldToScreenPoint(checkpos).z > 0)
			return true;
		return false;
	}
}
