/*
 * Trigger that raises isrunflag on every EditChaMode in allchamode and switches each component off
 * and on again.
 */
using UnityEngine;
[ExecuteInEditMode]
    public class EditAllcha : MonoBehaviour {
	public bool isrunflag=false;
	public EditChaMode[] allchamode;
	// Update is called once per frame
	void Update () {
		if (isrunflag) {
						isrunflag = false;
			for(int i=0;i<allchamode.Length;i++)
			{
				allchamode[i].isrunflag=true;
				allchamode[i].enabled=false;
				allchamode[i].enabled=true;

			}
				
				}
	}
}
