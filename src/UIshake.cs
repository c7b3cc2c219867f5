/*
 * Jitters the transform randomly within a square that starts at ±6 and shrinks by a factor of 1.1
 * each frame. Once the range drops below 0.05, it recentres at zero.
 */
using UnityEngine;

public class UIshake : MonoBehaviour {
	
	public Transform m_transform;
	
	public bool isshake;
	
	private float shake = 0f;

	void Update () {
		if(isshake==true)
		{
			m_transform.localPosition=new Vector3(Random.Range(0f,shake*2)-shake,Random.Range(0f,shake*2)-shake,0f);
			shake/=1.1f;
			if(shake<0.05f)
			{
				stopshake();
			}
		}

	}
	
	public void showshake()
	{
		shake=6f;
		isshake=true;
	}
	
	public void stopshake()
	{
		shake=0f;
		m_transform.localPosition=Vector3.zero;
		isshake=false;
	}
}
