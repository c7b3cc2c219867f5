/*
 * Keeps a sale deadline and a purchase count in PlayerPrefs. init loads them once, setting the
 * deadline 20 days ahead on first open or when the stored value cannot be parsed.
 */
using UnityEngine;

public class DoodlePreferences  {
	/// <summary>
	/// One day in ticks: 86,400,000 ms times 10,000 ticks per ms.
	/// </summary>
	public const long DAY=24*60L*60L*1000L*10000L;
	
	private static bool initiliazed=false;
	public static bool isFirstOpen;
	private static long timeOnSale;
	private static int OnSaleBuyCount;
	public static long GetTimeOnSaleLeft()
	{
		// Dividing ticks by 10,000,000 gives seconds. The result turns negative once the deadline
		// passes, and init must have run first.
		return (timeOnSale-System.DateTime.Now.Ticks)/10000000;
	}

	public static void init(){
		
		if(!initiliazed)
		{
			initiliazed=true;
			isFirstOpen=PlayerPrefs.GetInt("firstOpen",1)==1;
			if(!isFirstOpen){
				try{
					timeOnSale=long.Parse(PlayerPrefs.GetString("timeOnSale"));
				}catch(System.Exception e)
				{
					Debug.Log(e.StackTrace);
					timeOnSale=System.DateTime.Now.Ticks+DAY*20;
					PlayerPrefs.SetString("timeOnSale",timeOnSale.ToString());
				}
				
			}
			else{
				timeOnSale=System.DateTime.Now.Ticks+DAY*20;
				PlayerPrefs.SetString("timeOnSale",timeOnSale.ToString());
				PlayerPrefs.SetInt("firstOpen",0);
			}
			OnSaleBuyCount=PlayerPrefs.GetInt("OnSaleBuyCount",0);
			
		}
	}
	public static int GetOnSaleBuyCount()
	{
		if(!initiliazed)
		{
			init();
		}
		return OnSaleBuyCount;
	}
	public static void SetOnSaleBuyCount(int count)
	{
		if(!initiliazed)
		{
			init();
		}
		OnSaleBuyCount=count;
		PlayerPrefs.SetInt("OnSaleBuyCount",OnSaleBuyCount);
	}

}
