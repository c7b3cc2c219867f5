/*
 * Connects the game to an Android ad SDK through Unity's Java bridge. InitSDK must run first: it
 * caches the Java class and the current activity, then calls init and setHandleName. Instance
 * lazily creates the persistent "AdVedioCallBack" object that results are sent to. ShowVideo
 * stores one-shot callbacks that handleResult later runs. Full-screen ads are skipped when the
 * "AD_IsFree" preference is 1.
 */
using UnityEngine;
using System;
using System.Collections;

public class ADManager : MonoBehaviour
{
    // Android 层面传输过来的类
    AndroidJavaClass _jc = null;
    AndroidJavaObject _jo = null;

    private System.Action onVideoRewardSuccess;
    private System.Action onVideoRewardFail;

    /// <summary>
    /// Java class whose static methods init, setHandleName, showAd and checkVideoIsReadyToPlay are
    /// called; it is assigned to _jc in InitSDK.
    /// </summary>
    readonly string Class_Name = "com.apple.AmostApse";

    static ADManager _instance = null;
    public static ADManager Instance
    {
        get
        {
            // Unity's bool conversion of a component is false once it is destroyed, so a destroyed
            // instance is also recreated here.
            if (!_instance)
            {
                GameObject obj = new GameObject("AdVedioCallBack");
                //这个obj的名字一定要和安卓端设置的ObjectNameToSendMessages对应
                _instance = obj.AddComponent<ADManager>();
                DontDestroyOnLoad(obj);
            }

            return _instance;
        }
    }

    /// <summary>
    /// 初始化SDK,整个游戏中只需要调用一次
    /// </summary>
    public void InitSDK()
    {
        // Repeat calls reuse the cached Java handles, but init and setHandleName are still sent
        // every time.
        if (null == _jc)
        {
            _jc = new AndroidJavaClass(Class_Name);
        }

        if (null == _jo)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                _jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        _jc.CallStatic("init", _jo);
        _jc.CallStatic("setHandleName", _jo, "AdVedioCallBack");
    }

    /// <summary>
    /// InitSDK must have run first, since _jc is only assigned there; IsVideoReady has the same
    /// requirement.
    /// </summary>
    private void ShowAd(int position)
    {
        _jc.CallStatic("showAd", position);
    }

    /// <summary>
    /// 奖励视频广告，插屏角标领钱
    /// </summary>
    /// <param name="position">3 : 插屏角标, 其他 : 奖励视频 </param>
    public void ShowVideo(int position, System.Action successCallback, System.Action failCallback)
    {
        onVideoRewardSuccess = successCallback;
        onVideoRewardFail = failCallback;
        ShowAd(position);
    }

    public bool IsVideoReady()
    {
        return _jc.CallStatic<bool>("checkVideoIsReadyToPlay");
    }

    /// <summary>
    /// 插屏广告
    /// </summary>
    /// <param name="position">0 : 插屏横幅, 1 : 插屏竖版, 2 : 插屏背景</param>
    public void ShowFullScreenAd(int position)
    {
        int isFree = PlayerPrefs.GetInt("AD_IsFree", 0);
        if (isFree == 1)
        {
            Debug.Log("ShowFullScreenAd adFree");
            return;
        }
        ShowAd(position);
    }

    public void ShowFullScreenAd(int position, float delaySeconds)
    {
        StartCoroutine(IShowFullScreenAd(position, delaySeconds));
    }

    /// <summary>
    /// The ad-free check runs when the delay ends, not when the ad is scheduled.
    /// </summary>
    IEnumerator IShowFullScreenAd(int position, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        ShowFullScreenAd(position);
    }

    /// <summary>
    /// A result of "1" runs and clears the success callback, and any other non-empty value runs and
    /// clears the fail callback; an empty or null result is ignored. The callback that was not
    /// chosen stays stored until the next ShowVideo replaces it.
    /// </summary>
    void handleResult(string result)
    {
        Debug.Log("OnVideoRewardHandleResult result: "+result);
        if (!string.IsNullOrEmpty(result))
        {
            if (int.Parse(result) == 1)
            {
                if (null != onVideoRewardSuccess)
                {
                    onVideoRewardSuccess();
                    onVideoRewardSuccess = null;
                }
            }
            else
            {
                if (null != onVideoRewardFail)
                {
                    onVideoRewardFail();
                    onVideoRewardFail = null;
                }
            }
        }
    }
}
