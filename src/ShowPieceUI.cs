/*
 * Pops up a window describing a collected piece. enable plays PopWinAnimation forward and fills
 * the icon, frame and labels from a PieceData. The close button plays the animation backward
 * before calling disable, which returns to the in-game UI when MidLoading.loadlevel is 3 and to
 * the menu UI otherwise.
 */
using System;
using UnityEngine;

public class ShowPieceUI : MonoBehaviour
{
	public UIEventListener closebtn;
	public UILabel namelabel;
	public UILabel infolabel;
	public UISprite pieceflag;
	private GameObject objui;
	private bool isshow;
	public Animation scaleanima;
	public UISprite piecekuang;
	
	// Use this for initialization
	void Start ()
	{
		closebtn.onClick=OnClickcloseBtn;
	}
	
	public void enable(PieceData pd)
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
		
		pieceflag.spriteName="GY_SP_"+pd.id;
		// The frame alternates with id parity: id 4 takes the _Z frame and id 7 the _S one.
		if((pd.id%2)==0)
		{
		piecekuang.spriteName="JS_jiangLi_Z";
			}
		else
		{
			piecekuang.spriteName="JS_jiangLi_S";
			}
		
		// A type outside 0 to 5 keeps whatever name text was shown before.
		if(pd.type==0)
		{
		namelabel.text="Fighter Piece";	
			}
		else if(pd.type==1)
		{
		namelabel.text="Armor Piece";	
			}
		else if(pd.type==2)
		{
		namelabel.text="Machine Gun Piece";	
			}
		else if(pd.type==3)
		{
		namelabel.text="Long-Range Missile Piece";	
			}
		else if(pd.type==4)
		{
		namelabel.text="Multiple Target Missile Piece";	
			}
		else if(pd.type==5)
		{
		namelabel.text="Missile Lure Piece";	
			}
		
		infolabel.text="One piece is used to unlock \""+pd.description+"\"";
		
	}
	public void OnClickcloseBtn(GameObject btn)
	{
		// isshow keeps extra clicks during the closing animation from scheduling disable again.
		if(isshow)
		{
			isshow=false;
	 		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		scaleanima["PopWinAnimation"].time=scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed=-1;
		scaleanima.Play();
		Invoke("disable",scaleanima.clip.length);
		}
	}
	
	public void disable()
	{
	if(MidLoading.loadlevel==3)
	{
			gamebackctl.instance.BackGameUIstate();
	
		}
	else
	{
	MenuBackController.instance.BackMenuUIstate();
	}
		UnityVersionUtil.SetActiveRecursive(objui,false);
	}
}
