/*
 * Holds a static instance set by the first object to wake and cleared when that object is
 * destroyed.
 */
using UnityEngine;

public class CameraChange : MonoBehaviour
{
	public static CameraChange instance ;
	
	public Transform cam;
	 
	public CarCamera camC;
	void Awake()
	{
		if(instance == null)
		{
			instance = this;	
		}	
		
	}
	
	void OnDestroy()
	{
		if(instance == this)
		{
			instance = null;	
		}		
	}
	}
