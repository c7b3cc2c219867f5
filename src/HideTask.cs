/*
 * Runs a stealth task in which the player must fly through a list of positions while staying low.
 * During a four-second intro, timeone shows the step hint and timefour places the DesObj marker at
 * the first position. After that, each MyUpdate checks the plane's height, updates the minimap
 * flag and the on-screen marker, and advances cur_index when the plane body comes within 100
 * units. Rising above height 200 fails the task and sets TasksController.instance.hide_find, while
 * reaching the last position succeeds. MyStart must run first, because it caches the main camera
 * that showUIflag projects through.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 隐藏任务类
/// </summary>
public class HideTask : BaseTask 
{
	//任务点列表
	public List<Transform> taskpoints;
	public List<Vector3> taskpos;
	//任务点的索引
	int cur_index = 0;
	
	//目标点
	public Transform DesObj = null;
	Camera maincam = null;
	Vector3 UIscreenpos;
	float dirflagoffset = 0;
	float scale_rate = 0;
	Vector3 curscreenpos =Vector3.zero;
	
	public static HideTask instance;
	
	public override void MyUpdate ()// 每帧更新
	{
		if(timebegin)
		{
			stoptime += Time.deltaTime;
			// The timer runs from 0 up to 4 seconds and is then reset, after which the task proper
			// begins. timeone and timefour can be called on several frames, so their one and four
			// flags make the code in this class run once.
			if(Mathf.FloorToInt(stoptime) == 1)
			{
				timeone();
			}
			if(Mathf.FloorToInt(stoptime) == 4)
			{
				timefour();
			}
			if(stoptime >= 4)
			{
				stoptime = 0;
				timebegin = false;
			}
		}
		else if(FinishState == false)
		{
			//更新父任务
			base.MyUpdate();
			//飞机升起来就是失败了
			if(plane_smothfollow.instance.m_Transform.position.y > 200)
			{
				FinishState = true;
				isSuccess = false;
				TasksController.instance.hide_find = true;
				UIController.instance.show_hitinfo("You have been discovered!");
				UIController.instance.hitinfo_appear();
				minimapcontroller.instance.show_taskflag(taskpos[cur_index],false);
			}
			else
			{
			taskpointfun();
			}
		}
	}
	
	public void taskpointfun()
	{
		minimapcontroller.instance.show_taskflag(taskpos[cur_index],true);
		showUIflag(DesObj.position);
		//删去目标
		if(Vector3.Distance(plane_smothfollow.instance.plane_body.position,taskpos[cur_index]) < 100)
		{
			minimapcontroller.instance.show_taskflag(taskpos[cur_index],false);
			cur_index++;
			//显示下一个目标
			if(cur_index == taskpos.Count)
			{
				FinishState = true;
				isSuccess = true;
			}
			else
			{
				DesObj.position = taskpos[cur_index];
			}
		}
	}
	
	public void showUIflag(Vector3 despos)
	{	
		//设定
		dirflagoffset = 32*GlobalInf.ratioReltoUI;
		//设定位置
		curscreenpos = maincam.WorldToScreenPoint(despos);
		
		// The target counts as on screen only when it is inside the screen rectangle and in front
		// of the camera (z > 0).
		if(curscreenpos.x > 0 && curscreenpos.y >0 &&curscreenpos.x < Screen.width && curscreenpos.y < Screen.height && curscreenpos.z > 0)
		{
			// Scale grows as the camera gets closer: at distance 1800 it is 0.1 + 0.6 = 0.7, and
			// at 1000 or less it is clamped to 1.
			scale_rate = (2000 - Vector3.Distance(despos,maincam.transform.position))/2000 + 0.6f;
			if(scale_rate < 0.6f)
				scale_rate = 0.6f;
			if(scale_rate > 1)
				scale_rate = 1;
			
			UIController.instance.Des_flagshow(curscreenpos,true,scale_rate);
			UIController.instance.Des_dirshow(Vector3.zero,false,0.6f);
		}
		else
		{
			// Off screen the arrow uses a smaller range, 0.4 to 0.6, and the edge margin of 32
			// times GlobalInf.ratioReltoUI shrinks with it.
			scale_rate = (2000 - Vector3.Distance(despos,maincam.transform.position))/2000 + 0.4f;
			if(scale_rate < 0.4f)
				scale_rate = 0.4f;
			if(scale_rate > 0.6f)
				scale_rate = 0.6f;
			
			dirflagoffset *= scale_rate;
			
			UIController.instance.Des_flagshow(Vector3.zero,false,0.6f);
			if(curscreenpos.z > 0)
			{
				UIscreenpos = curscreenpos;
				
				if(UIscreenpos.x < 0)
				{
					UIscreenpos.x = dirflagoffset;
				}
				if(UIscreenpos.x > Screen.width)
				{
					UIscreenpos.x = Screen.width  - dirflagoffset;
				}
				
				if(UIscreenpos.y < 0)
				{
					UIscreenpos.y = dirflagoffset;
				}
				if(UIscreenpos.y > Screen.height)
				{
					UIscreenpos.y = Screen.height  - dirflagoffset;
				}
				UIController.instance.Des_dirshow(UIscreenpos,true,scale_rate);
			}
			else
			{
				// Behind the camera, the projected point is mirrored through the screen center,
				// and the arrow is pinned to the right or left edge depending on which side of the
				// camera the target lies.
				UIscreenpos = curscreenpos;
				UIscreenpos.x = Screen.width - UIscreenpos.x;
				UIscreenpos.y = Screen.height - UIscreenpos.y;
				
				//面向方向的
				if(maincam.transform.InverseTransformPoint(despos).x > 0)
				{
					UIscreenpos.x = Screen.width - dirflagoffset;
					
					if(UIscreenpos.y < 0)
					{
						UIscreenpos.y = dirflagoffset;
					}
					if(UIscreenpos.y > Screen.height)
					{
						UIscreenpos.y = Screen.height  - dirflagoffset;
					}
				}
				else
				{
					UIscreenpos.x = dirflagoffset;
					
					if(UIscreenpos.y < 0)
					{
						UIscreenpos.y = dirflagoffset;
					}
					if(UIscreenpos.y > Screen.height)
					{
						UIscreenpos.y = Screen.height  - dirflagoffset;
					}
				}
				
				UIController.instance.Des_dirshow(UIscreenpos,true,scale_rate);
			}
		}
	}
	public override void MyStart ()// 开始
	{
		base.MyStart();
		if (instance == null)
		{
			instance = this;
		}
		
		TasksController.instance.hide_find = false;
		maincam = Camera.mainCamera;
	}
	
	public override void MyEnd()// 结束
	{
		base.MyEnd();
		if (instance != null)
		{
			instance = null;
		}
		
		if(UnityVersionUtil.IsActive(DesObj.gameObject))
		{
		UnityVersionUtil.SetActiveRecursive(DesObj.gameObject,false);
		}
		
		UIController.instance.Des_dirshow(Vector3.zero,false,0.6f);
		UIController.instance.Des_flagshow(Vector3.zero,false,0.6f);
	}
	
	public override void timeone ()
	{
		base.timeone();
		if(!one)
		{
			one = true;
			
			UIController.instance.show_hitinfo(cur_step.hitinfo);
			UIController.instance.hitinfo_appear();
		}
	}
	public override void timefour ()
	{
		base.timefour();
		if(!four)
		{
			four = true;
			
			UIController.instance.hitinfo_disappear();
			
			//初始化第一个目标
			DesObj.position = taskpos[0];
			cur_index = 0;
			
			//显示目标点
			UnityVersionUtil.SetActiveRecursive(DesObj.gameObject,true);
		}
	}
}
