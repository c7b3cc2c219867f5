/*
 * Turns a camera rig. While the rotate area is dragged, it spins about its local y axis by three
 * times the horizontal drag. Otherwise, for about a second after setangleflag is raised, it turns
 * to face the world origin.
 */
using UnityEngine;

public class ShowtimePoint : MonoBehaviour
{
	private Vector2 dragDelta;

	public Transform mTrans;
	private bool isDrag;
	public UIEventListener rotateAreaBtn;
	
	private float speed=8f;
	//gap to target 
	private Vector3 dir;
	private float mag;
	private Quaternion lookRot;
	public bool setangleflag;
	public float angletime;
	
	void Start()
	{
		mTrans = this.transform;
		this.rotateAreaBtn.onPress+=OnPressArea;
		this.rotateAreaBtn.onDrag+=OnDragCam;		
	}
	void LateUpdate()
	{
	if(!isDrag)
		{
		if(setangleflag)
		{
			angletime+=Time.deltaTime;
		if(angletime>1)
		{
		angletime=0;
			setangleflag=false;	
			}
		dir= Vector3.zero - mTrans.position;
		mag = dir.magnitude;
		// The length check avoids LookRotation on a zero vector, and Clamp01 caps the Slerp step
		// at 1 on long frames.
		if(mag > 0.001f)
		{
			lookRot = Quaternion.LookRotation(dir);
			mTrans.rotation = Quaternion.Slerp(mTrans.rotation, lookRot,Mathf.Clamp01( speed * Time.deltaTime));
		}
		
		
		}
		
		
		}
	else
	{
		mTrans.localRotation=Quaternion.Euler(mTrans.localEulerAngles.x, Mathf.LerpAngle(mTrans.localEulerAngles.y,mTrans.localEulerAngles.y+dragDelta.x*3,Time.deltaTime*8), mTrans.localEulerAngles.z);
		
		
		
		}
	}
	
	
	
	
	 public  void OnDragCam(GameObject obj, Vector2 delta)
    {
       dragDelta= delta;
		isDrag=true;
		
    }
	
	 public  void OnPressArea(GameObject obj, bool press)
    {
        if (!press)
        {
			// Release clears the delta, so the spin stops as soon as the press ends.
			dragDelta=Vector2.zero;
			isDrag=false;
        }
    }


}
