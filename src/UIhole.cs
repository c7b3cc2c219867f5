/*
 * showhole restarts the alpha tween and activates the object. Update then hides it after
 * limitedtime seconds and decrements UIController's shared holesnum.
 */
using UnityEngine;

public class UIhole : MonoBehaviour {
	public TweenAlpha selfalpha;
	public bool isshow = false;
	private float curshowtime = 0f;
	public float limitedtime;
	
	void Update () {
		if(isshow==true)
		{
			curshowtime+=Time.deltaTime;
			if(curshowtime>limitedtime)
			{
				curshowtime=0f;
				isshow=false;
				UIController.instance.holesnum--;
				NGUITools.SetActive(this.gameObject,false);
			}
		}
		
	}
	
	public void showhole()
	{
		isshow=true;
		curshowtime=0f;
		selfalpha.ResetToBeginning();
		selfalpha.PlayForward();
		NGUITools.SetActive(this.gameObject,true);
	}
}
