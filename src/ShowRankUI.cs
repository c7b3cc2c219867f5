/*
 * Pops up the player's rank badge. enable plays PopWinAnimation forward, and expshow picks the
 * badge from the saved level and name. The close button plays the animation backward, and then
 * disable returns to the in-game UI.
 */
using UnityEngine;

public class ShowRankUI : MonoBehaviour
{
	public UIEventListener closebtn;
	public UISprite rankflag;
	private GameObject objui;
	private bool isshow;
	public Animation scaleanima;
	// Use this for initialization
	void Start ()
	{
		closebtn.onClick=OnClickcloseBtn;
	}
	
	public void enable()
	{
		if(objui==null)
		{
			objui=gameObject;
		}
		UnityVersionUtil.SetActiveRecursive(objui,true);
		isshow=true;
		scaleanima["PopWinAnimation"].time=0;
		scaleanima["PopWinAnimation"].speed=1;
		scaleanima.Play();
		expshow();
	}
	
	public void expshow()
	{
		
		
		expdata expdata=GamePlayerprefs.instance.GetExp();
				
		// Every level from 19 up uses the level-19 badge. Levels 15 and up get the larger 78x67
		// size and lower ones 64x70, so level 16 named X shows "16.X" at 78x67.
		if(expdata.level>=19)
		{
			rankflag.spriteName="19."+expdata.name;
			rankflag.SetDimensions(78,67);
			rankflag.transform.localPosition=new Vector3(-2,-20,0);
		
		}
		else
		{
			rankflag.spriteName=""+expdata.level+"."+expdata.name;	
		
		
		
		if(expdata.level>=15)
		{
			rankflag.SetDimensions(78,67);
			rankflag.transform.localPosition=new Vector3(-2,-20,0);
			}
		else if(expdata.level<=14)
		{
			rankflag.SetDimensions(64,70);
			rankflag.transform.localPosition=new Vector3(0,-20,0);
			
			}

		
		}
		
		
	}

	
	public void OnClickcloseBtn(GameObject btn)
	{
		if(isshow)
		{
			isshow=false;

		scaleanima["PopWinAnimation"].time=scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed=-1;
		scaleanima.Play();
		Invoke("disable",scaleanima.clip.length);
		}
	}
	
		
	
	public void disable()
	{
	
			gamebackctl.instance.BackGameUIstate();
	
		
		UnityVersionUtil.SetActiveRecursive(objui,false);
	}
}
