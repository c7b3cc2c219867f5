/*
 * Trigger that also runs in edit mode. Setting isrunflag adds each direct child's editlevel to
 * alllevel, skipping ones already listed, activates every child, then raises isrunflag on all
 * listed levels.
 */
using UnityEngine;
using System.Collections.Generic;


[ExecuteInEditMode]
public class EditAllLevel : MonoBehaviour {
	public bool isrunflag=false;
	public List<editlevel> alllevel;
	private editlevel templevel;
	// Update is called once per frame
	void Update () {
		if (isrunflag) {
			// Cleared first so the batch runs once per request.
			this.isrunflag=false;
			foreach (Transform child in this.transform) {
				templevel=null;
				templevel=child.gameObject.GetComponent<editlevel>();
				if(templevel!=null && alllevel.IndexOf(templevel)==-1)
				{
					alllevel.Add(templevel);
				}
				UnityVersionUtil.SetActiveRecursive(child.transform.gameObject, true);
			}
			for(int i=0;i<alllevel.Count;i++)
			{
				alllevel[i].isrunflag=true;	
			}
		}
	}
}
