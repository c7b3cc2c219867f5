/*
 * Base component for a game step. MyStart clears FinishState, isSuccess, stoptime and the four
 * step flags, sets timebegin, and loads this step's GameStep from DataController.instance.DataStep
 * at stepid. MyEnd clears FinishState and cur_step, and the remaining virtual hooks do nothing
 * here.
 */
using UnityEngine;


public class BaseTask : MonoBehaviour {

	public bool FinishState = false;
	[HideInInspector]
	public bool one = false;
	[HideInInspector]
	public bool two = false;
	[HideInInspector]
	public bool three = false;
	[HideInInspector]
	public bool four = false;
	
	[HideInInspector]
	public float stoptime = 0;
	
	[HideInInspector]
	public bool timebegin = false;
	
	// 每一步对应的TimeCal预期，这个属性只用于时间的统计
	public float TimeCal = 300;
	
	// 步骤id
	public int stepid;
	
	// 步骤
	public GameStep cur_step;
	[HideInInspector]
	public bool isSuccess = false;
	
	public virtual void MyUpdate(){}
	
	public virtual void MyStart(){

		FinishState = false;
		timebegin = true;
		isSuccess = false;
		stoptime = 0;
		one = false;
		two = false;
		three = false;
		four = false;
		
		cur_step = DataController.instance.DataStep[stepid];
	}
	public virtual void MyEnd(){
		FinishState = false;
		cur_step = null;
	}
	
	public virtual void timeone(){}
	public virtual void timetwo(){}
	public virtual void timethree(){}
	public virtual void timefour(){}
}
