/*
 * Moves the object forward along its local x axis while steering it toward each waypos entry in
 * turn. Clicking shipbtn calls MenuUIController.enable_hitinfoui with ship_click.
 */
using UnityEngine;

public class UIship : MonoBehaviour {
	public Transform m_transform;
	public Vector3[] waypos;
	public int curwayindex;
	private Vector3 dir;
	public UIEventListener shipbtn;
	// Use this for initialization
	void Start () {
		m_transform=transform;
		if(shipbtn!=null)
		{
			shipbtn.onClick=onclickme;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(curwayindex!=waypos.Length)
		{
			m_transform.Translate(0.01f*Time.deltaTime,0f,0f,Space.Self);
		    dir=waypos[curwayindex]-transform.localPosition;
			// A waypoint counts as reached within 10 units. After the last one, curwayindex equals
			// waypos.Length and Update stops moving the object.
			if(dir.magnitude<10f)
			{
				curwayindex++;
			}
			else{
			   m_transform.right=Vector3.Lerp(m_transform.right,dir,0.005f*Time.deltaTime);
			}
		}
	}

	public void onclickme(GameObject btn)
	{
		MenuUIController.instance.enable_hitinfoui(hitinfoid.ship_click);
	}
}
