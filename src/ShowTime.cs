/*
 * Flies a showcase plane around a loop of waypoints. init_info places it at one waypoint facing
 * the next and hangs the camera point under lookpoint. Each Update then steers toward the current
 * target, eases the camera point onto lookpoint, and animates the flaps and tail. movetotarget
 * banks the body toward the target and turns that bank into Xval, which rotate_flank reads, while
 * rotate_empennage reads Yval. Low quality or low graphics memory switches off the jet and
 * speed-smoke effects.
 */
using UnityEngine;
using System.Collections.Generic;


public class ShowTime : MonoBehaviour
{



	public Transform m_transform;	
	
	public Transform body;
	public Transform CamPoint;

	public Transform leftblank;
	public Transform rightblank;
	public Transform leftempennage;
	public Transform rightempennage;
		
	public GameObject leftjet;
	public GameObject rightjet;
  
	private float rotationx;
	private float rotationz;
    public float speed;
	private float rightleftsoft;
	private float rightleftsoftabs;
	public float rotation_base_x;
	public float rotation_base_y;
	public float body_rotation_z;
	private float divesalto;
	private float diveblocker;
	 
	 
	 public Transform lookpoint;
	
	 public float Xval;
	 public float Yval;
	
	 private float maxangleZ=30;
	 private float empennage_angle=15;
	 private float flank_angle=15;
	
	 private float empennage_curangle;
	 private float flank_curangle_left;
	 private float flank_curangle_right;
	
	 public List<Vector3> waypos;
	 private Vector3 tempdir;
	 public Vector3 curTargetPos;
	 
	 private  float curangleZ;
	 private  float curangleX;
	
	 public int curpoint;
	 
	 public GameObject speedsmoke;
	

	void Start ()
	{
		if(GlobalInf.graphicMemory<100)
		{
		UnityVersionUtil.SetActiveRecursive(speedsmoke,false);
	
		}
		
	}
	
	
	public void init_info(int curp,Transform camp)
	{
		CamPoint=camp;
		// The target is the waypoint after curp, wrapping at 6, so curp 2 starts at waypos[2]
		// facing waypos[3]; waypos needs at least six points.
		curpoint=(curp+1)%6;
		curTargetPos=waypos[curpoint];
		m_transform.position=waypos[curp];
		m_transform.forward=waypos[curpoint]-waypos[curp];
		// Setting parent keeps the camera point's world position, so Update's Lerp glides it to
		// lookpoint instead of jumping.
		camp.transform.parent=lookpoint;
		if(GlobalInf.CurrentQuality<GlobalInf.AppQuality.MediumQuality)
		{
		UnityVersionUtil.SetActiveRecursive(leftjet,false);
			if(rightjet!=null)
			{
				UnityVersionUtil.SetActiveRecursive(rightjet,false);
			}
		}
		
		}
	
		void Update()
	{
		movetotarget();
			CamPoint.localPosition = Vector3.Lerp(CamPoint.localPosition,Vector3.zero,Time.deltaTime*5);
		rotate_empennage();
		rotate_flank();
	}
	
	
	public void movetotarget()
	{
		
	      m_transform.Translate(0,0,speed*Time.deltaTime);
			// In local space, positive x means the target lies to the plane's right.
			tempdir=m_transform.InverseTransformPoint(curTargetPos);


		m_transform.rotation=Quaternion.Slerp(m_transform.rotation,Quaternion.LookRotation(curTargetPos-m_transform.position),Time.deltaTime*0.5f);
		
		curangleZ=body.localEulerAngles.z;
			// The bank target follows the sideways offset up to 50 units and caps at maxangleZ: x
			// 25 aims for -15 degrees and x 120 for -30.
			if(Mathf.Abs(tempdir.x)>50)
			{
			curangleZ=Mathf.LerpAngle(curangleZ,(-tempdir.x)/Mathf.Abs(tempdir.x)*maxangleZ,Time.deltaTime*1);	
		
			}
		else
		{
			curangleZ=Mathf.LerpAngle(curangleZ,(-tempdir.x)/50.0f*maxangleZ,Time.deltaTime*1);	
			
		}
			
			
		body.localRotation=Quaternion.Euler(0,0,curangleZ);	
			
			// Xval is the bank in 30-degree units with the sign flipped: 15 gives -0.5 and 345
			// gives 0.5.
			if(curangleZ<180)
			{
			Xval=(0-curangleZ)/30;
			}
			else
			{
			Xval=(360-curangleZ)/30;
				}
	
		
		// A waypoint counts as reached within speed units, about one second of flight, and the
		// index then wraps over the whole list.
		if(Vector3.Distance(m_transform.position,waypos[curpoint])<=speed)
		{
			curpoint=(curpoint+1)%waypos.Count;
			curTargetPos=waypos[curpoint];
			}
		
		}

		
		
    /// <summary>
    /// Flies from the Xval and Yval stick values. Yval pitches the plane, with climbs damped by
    /// divesalto, and Xval yaws it in world space and banks the body. rightleftsoft eases the bank
    /// as it deepens and, without Horizontal input, rolls it back toward level.
    /// </summary>
    public void movefun()
	{
	    m_transform.Translate(0,0,speed*Time.deltaTime);
	    rotationx=m_transform.eulerAngles.x;
	    rotationz=body.localEulerAngles.z;

	    if(Yval<=0)
	    {
	        m_transform.Rotate(Yval*Time.deltaTime*rotation_base_x,0,0);
	    }

	    if(Yval>0)
	    {
	        m_transform.Rotate((0.8f-divesalto)*Yval*Time.deltaTime*rotation_base_x,0,0);
	    }
			m_transform.Rotate(0,Time.deltaTime*rotation_base_y*Xval,0,Space.World);
			body.transform.Rotate(0,0,Time.deltaTime*body_rotation_z*(1-rightleftsoftabs-diveblocker)*Xval*-1,Space.Self);
	
	
		// rightleftsoft changes by about 0.022 per degree of bank, so 45 gives -0.99 and 315 gives
		// 0.99; it is then clamped to -1..1 with a dead zone under 0.01.
		if(Xval<=0&&rotationz>0&&rotationz<90)
		{
		rightleftsoft=rotationz*2.2f/100*-1;
			
			}
		
		if(Xval>=0&&rotationz>270)
		{
		rightleftsoft=7.92f-rotationz*2.2f/100;
			}
		
		if(rightleftsoft>1)
		{
		rightleftsoft=1;
			}

		if(rightleftsoft<-1)
		{
		rightleftsoft=-1;
			}
		
		if(rightleftsoft>-0.01&&rightleftsoft<0.01)
		{
		rightleftsoft=0;
			}
		

		rightleftsoftabs=Mathf.Abs(rightleftsoft);
	
		
	
		
		if(rotationx<90)
		{
		divesalto=rotationx/100;
			}
		
		if(rotationx>90)
		{
		divesalto=-0.2f;
			}
		
		if(rotationx<90)
		{
		diveblocker=rotationx/200;
			}
		
		else
		{
		diveblocker=0;
		}
		
		
	  if(rotationz<180&&Xval>0)
	    {
	        body.transform.Rotate(0,0,rightleftsoft*Time.deltaTime*body_rotation_z,Space.Self);
	    }

	  if(rotationz>180&&Xval<0)
	    {
	        body.transform.Rotate(0,0,rightleftsoft*Time.deltaTime*body_rotation_z,Space.Self);
	    }

	   if(!Input.GetButton("Horizontal"))
		 { 	   if(rotationz<135)
		     {
		        body.transform.Rotate(0,0,rightleftsoftabs*Time.deltaTime*-body_rotation_z,Space.Self);
		     }
		
		       if(rotationz>225)
		     {
		        body.transform.Rotate(0,0,rightleftsoftabs*Time.deltaTime*body_rotation_z,Space.Self);
		    }

		} 
		
		
		
		}
	 public void rotate_flank()
	{
		if(leftblank!=null)
		{
		// Flaps deflect to Xval times flank_angle only once |Xval| reaches 0.5, a 15-degree bank,
		// and otherwise ease back to 0 at half the rate.
		if(Mathf.Abs(Xval)>=0.5f)
		{
		flank_curangle_left=Mathf.LerpAngle(leftblank.localEulerAngles.x,-Xval*flank_angle,Time.deltaTime*4);	
					if(rightblank!=null)
				 {
					flank_curangle_right=Mathf.LerpAngle(rightblank.localEulerAngles.x,Xval*flank_angle,Time.deltaTime*4);	
				
				}
		}
		else
		{
			flank_curangle_left=Mathf.LerpAngle(leftblank.localEulerAngles.x,0,Time.deltaTime*2);	
					if(rightblank!=null)
				 {
					flank_curangle_right=Mathf.LerpAngle(rightblank.localEulerAngles.x,0,Time.deltaTime*2);	
				
				}
			
			}
			
			
		leftblank.localRotation=Quaternion.Euler(flank_curangle_left,leftblank.localEulerAngles.y,leftblank.localEulerAngles.z);	
			if(rightblank!=null)
		 {
					
			rightblank.localRotation=Quaternion.Euler(flank_curangle_right,rightblank.localEulerAngles.y,rightblank.localEulerAngles.z);
				
				}
			
			}
		
		
	}
	
	
	public void rotate_empennage()
	{
		// The right tail copies the left one's angle, so rightempennage must be set whenever
		// leftempennage is.
		if(leftempennage!=null)
		{
		if(Mathf.Abs(Yval)>=0.5f)
		{
		empennage_curangle=Mathf.LerpAngle(leftempennage.localEulerAngles.x,-Yval*empennage_angle,Time.deltaTime*4);	
		}
		else
		{
		empennage_curangle=Mathf.LerpAngle(leftempennage.localEulerAngles.x,0,Time.deltaTime*2);	
		}
		
		leftempennage.localRotation=Quaternion.Euler(empennage_curangle,0,0);	
		rightempennage.localRotation=Quaternion.Euler(empennage_curangle,0,0);	
		}
		
	}
	
		
	

	
	
	
	
	
		
}
