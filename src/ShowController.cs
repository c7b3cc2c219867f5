/*
 * Shows planes in a showcase scene. enable registers the singleton, activates the object and,
 * above medium quality, loads the island prefab once as a child; disable clears the singleton and
 * deactivates the object. showplane spawns the chosen plane one waypoint past the previous plane's
 * target, tells pointshow to turn back toward the origin, and destroys the previous plane 0.8
 * seconds later.
 */
using UnityEngine;

public class ShowController : MonoBehaviour
{
	public static ShowController instance;
	public Transform campointTra;
	public GameObject[] planeshow;
	private ShowTime curshowtime;
	private int curpoint;
	private GameObject preobj;
	
	private int curplane;
	private GameObject curobj;
	public GameObject islandobj;
	public ShowtimePoint pointshow;
	public void enable()
	{
		if(instance==null)
		{
			instance=this;
		}
		if(curobj==null)
			curobj=gameObject;
		UnityVersionUtil.SetActiveRecursive(curobj,true);	
		
		
		if(GlobalInf.CurrentQuality>GlobalInf.AppQuality.MediumQuality&&islandobj==null)
		{
		islandobj=Instantiate(Resources.Load("Island/showisland")) as GameObject;
		islandobj.transform.parent=transform;
		islandobj.transform.localPosition=Vector3.zero;
		islandobj.transform.localRotation=Quaternion.Euler(Vector3.zero);
		}
		
	}
	public void showplane(int pindex)
	{
		
		GameObject newobj=Instantiate(planeshow[pindex]) as GameObject;
		newobj.transform.parent=transform;
		if(curshowtime!=null)
		{
			curpoint=curshowtime.curpoint;
		
		preobj=curshowtime.gameObject;
		}
		else
		{
		curpoint=0;
			preobj=null;
		}
		
		curshowtime = newobj.GetComponent<ShowTime>();
		// The previous target index plus one becomes the start point, and ShowTime adds one more
		// for its target: a previous target of 5 gives start 0 and target 1.
		curshowtime.init_info((curpoint+1)%6,campointTra);
		pointshow.setangleflag=true;
		pointshow.angletime=0;
		if(preobj!=null)
		{
			GameObject.Destroy(preobj,0.8f);
			
		}
		
		}
		
		  public void disable()
		{
		
		if(instance!=null)
		{
			instance=null;
		}
		
		if(curobj!=null)
		{
			UnityVersionUtil.SetActiveRecursive(curobj,false);
		}	
		}
		

	}
