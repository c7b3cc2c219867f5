/*
 * Trigger that also runs in edit mode. Setting isrunflag adds each direct child's editsteppos to
 * allsteps unless already present, activates every child, then raises isrunflag on each listed
 * step.
 */
using UnityEngine;
using System.Collections.Generic;
[ExecuteInEditMode]
    public class EditAllStep : MonoBehaviour {
	public bool isrunflag=false;
	public List<editsteppos> allsteps;
	private editsteppos tempedit;
	// Update is called once per frame
	void Update () {
		if (isrunflag) {
			// Cleared first so the batch runs once per request.
			this.isrunflag=false;
			foreach (Transform child in this.transform) {
				tempedit=null;
				tempedit=child.gameObject.GetComponent<editsteppos>();
				if(tempedit!=null && allsteps.IndexOf(tempedit)==-1)
				{
					allsteps.Add(tempedit);
				}
				UnityVersionUtil.SetActiveRecursive(child.transform.gameObject, true);
			}
		for(int i=0;i<allsteps.Count;i++)
		{
			allsteps[i].isrunflag=true;	
		}
		}
	}
}
