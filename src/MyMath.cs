/*
 * Static helpers for motion and time text: speed and direction between two points, pieces of the
 * quadratic formula, and seconds formatted as m:ss or hh:mm:ss.
 */
using UnityEngine;

//常用方法集
public class MyMath {
	
	public static float GetSpeed(Vector3 lastPos,Vector3 newPs,float time){//计算速度
		// A zero time gives speed 0 instead of dividing by zero.
		if(time==0){
			return 0;
		}
		return Vector3.Distance(lastPos,newPs)/time;
	}
	
	public static Vector3 GetDir(Vector3 lastPos,Vector3 newPs){//获取方向
		return (newPs-lastPos).normalized;
	}

	public static float GetDelta(float a,float b,float c){
		return (b*b)-4.0f*a*c;
	}
	
	public static float GetRad(float dis,float angle){
		return 0.0f-2*dis*Mathf.Cos(angle*Mathf.Deg2Rad);
	}
	
	public static float GetPom(float a,float b){
		return 1-Mathf.Pow(a,b);
	}

	/// <summary>
	/// Returns the larger of the two quadratic roots; with a negative d, Mathf.Sqrt yields NaN and
	/// so do both roots.
	/// </summary>
	public static float GetSqrtOfMath(float a,float b,float d) {  
		float answer1=(0.0f-b+Mathf.Sqrt(d))/(2.0f*a);  
		float answer2=(0.0f-b-Mathf.Sqrt(d))/(2.0f*a);  
		return  answer1<answer2?answer2:answer1;
	}
	
	public Vector3 GetHitPoint()
	{
		return Vector3.zero;
	}
	
	//时间设置
	public static string TimeSet(float time)
	{
		string str="0:00";
		if(time>0)
		{	
			// For 125.7 seconds: 125/60 gives 2 and 125%60 gives 5, padded to 2:05; zero or
			// negative time stays 0:00.
			str=(int)time/60+":";
			str=(int)time%60<10?str+"0"+(int)time%60:str+(int)time%60;
		}
		return str;
	}
	public static string longtimeset(int time)
	{
		string str="00:00:00";
		if(time>0)
		{
			// For 3725: it is below 36000, so hours get a leading zero as 01:, and the remaining
			// 125 gives 02:05, making 01:02:05; at 36000 or more, hours print unpadded.
			if(time>=3600)
			{
				if(time>=36000)
				{
					str=time/3600+":";
					time=time%3600;
					
				}else{
					str="0"+time/3600+":";
					time=time%3600;
				};
			}else{
				str="00:";
			}
			str=time/60<10?str+"0"+time/60+":":str+time/60+":";
			str=time%60<10?str+"0"+time%60:str+time%60;
		}
		
		return str;
	}
}
