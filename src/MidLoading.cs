/*
 * Drives the loading screen between scenes. Start begins an asynchronous load of the scene number
 * in the static loadlevel and shows a random tip. Update moves the shown percentage one point per
 * frame toward the real progress and copies it to GameLoad or MenuLoad for scenes 3 and 1.
 */
using UnityEngine;

public class MidLoading : MonoBehaviour {
	
	/// <summary>
	/// Read once in Start; nextscene sets it to 3 before this scene begins.
	/// </summary>
	public static int loadlevel;
	
	private AsyncOperation async;
	
	private int progress=0;
	private int toprogress=0;
	public UILabel percentlabel;
	
	public UISprite slidersp;
	public Transform thumbtra;
	public UISprite bgsp;
	
	private float endx;
	private float ratio;
	
	public UILabel tipslabel;
	private int tipsindex;
	
	void Awake(){
		//释放缓存
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		
	}
	
	void Start(){
		//异步载入
		async=Application.LoadLevelAsync(loadlevel);
		//重置页面值
		progress=0;
		GlobalInf.loading_over=false;
		//随机取一条tips
		tipsindex=Random.Range(0,GlobalInf.tips.Length);
		tipslabel.text="Tips:"+GlobalInf.tips[tipsindex];
		
		GameLoad.tipsindex=tipsindex;
		MenuLoad.tipsindex=tipsindex;
	}
	
	void Update () {
		// Once the load is done, toprogress keeps its last value and the shown number keeps
		// catching up to it.
		if(async!=null&&!async.isDone){
			//获取到的载入比例
			toprogress=(int)(async.progress*100);
		}
		// One point per frame means reaching 100 takes at least 100 frames.
		if(progress<toprogress){
			//这里是为了显示匀速过度
			progress+=1;
		}
		percentlabel.text=progress+"%";
		slidersp.fillAmount=progress/100f;
		//进度计算
		ratio=-0.5f+progress/100f+0.05f;
		// ratio is progress/100 - 0.45, capped at 0.5: 0% puts the thumb at -0.45 of the
		// background width, 50% at 0.05, and 95% or more at 0.5.
		if(ratio>0.5f){
			ratio=0.5f;
		}
		endx=bgsp.width*ratio;
		thumbtra.localPosition=new Vector3(endx,0,0);
		if(loadlevel==3){
			GameLoad.curprogress=progress;
		}else if(loadlevel==1){
			MenuLoad.curprogress=progress;
		}
		
	}

}
