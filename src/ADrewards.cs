/*
 * Reward popup: enable picks either 1 diamond or 100 coins from MenuPlayerprefs.IsDiamondADReward,
 * shows the panel at 0.1 scale and plays PopWinAnimation forward shortly after. The claim button
 * is wired in Start and grants the reward once per opening. It then plays the animation backward,
 * and after the clip length disable resets the scale, restores the menu state and hides the panel.
 */
using UnityEngine;

public class ADrewards : MonoBehaviour {
    public UIEventListener claimbtn;

    public Animation scaleanima;
    private GameObject objui;
    private bool isshow = false;
    private bool isDiamondFlag = false;
    public UISprite flagsp;
    public UILabel getnumlabel;

    // Use this for initialization
    void Start () {
        claimbtn.onClick = OnClickclaimBtn;
    }
	
    /// <summary>
    /// 激活界面，准备显示
    /// </summary>
    public void enable()
    {
        // Read once per opening, so save_info grants the same reward kind that was shown, even if
        // the preference changes meanwhile.
        isDiamondFlag = MenuPlayerprefs.IsDiamondADReward;
        if(isDiamondFlag)
        {
            flagsp.spriteName = "GY_zuanShi_03";
            getnumlabel.text = "1";
        }
        else
        {
            flagsp.spriteName = "CZ_jinBi_02";
            getnumlabel.text = "100";
        }

        isshow = true;
        if (objui == null)
        {
            objui = this.gameObject;
        }
        UnityVersionUtil.SetActiveRecursive(objui, true);
        scaleanima.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        // The delay is two frames' worth of Time.deltaTime, about 0.033 s at 60 fps, with the
        // panel held at 0.1 scale until then.
        Invoke("playanima", Time.deltaTime * 2);
    }

    /// <summary>
    /// 播放正向动画
    /// </summary>
    public void playanima()
    {
        scaleanima["PopWinAnimation"].time = 0;
        scaleanima["PopWinAnimation"].speed = 1;
        scaleanima.Play();
    }

    public void OnClickclaimBtn(GameObject btn)
    {
        // isshow is cleared at once, so extra clicks during the closing animation grant nothing.
        if(isshow)
        {
            isshow = false;
            save_info();
            AudioController.instance.play(AudioType.UI_getdiamond);
            // Starting at the clip end with speed -1 plays the popup backward; disable is timed to
            // run when it finishes.
            scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
            scaleanima["PopWinAnimation"].speed = -1;
            scaleanima.Play();
            Invoke("disable", scaleanima.clip.length);
        }
    }

    public void save_info()
    {
            if (isDiamondFlag)
            {
                MenuPlayerprefs.instance.AddDiamond(1, false);
                // Only diamond rewards call SaveAdTimes.
                MenuPlayerprefs.SaveAdTimes();
            }
            else
            {
                MenuPlayerprefs.instance.AddMoney(100);
            }
    }

    public void disable()
    {
        scaleanima.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        MenuBackController.instance.BackMenuUIstate();
        NGUITools.SetActive(objui, false);
    }
}
