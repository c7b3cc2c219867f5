/*
 * Shows the level-mode pause panel: a level title and the current task's three star objectives,
 * with buttons to resume, return to the main menu or open options. enable caches the panel
 * GameObject, rebuilds the title and fills the star text (first call only), then activates the
 * panel. Each time the component becomes enabled, it also starts a coroutine that requests a
 * full-screen ad after a three-second wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PauseUI_level : MonoBehaviour
{
    GameObject pauseobj;
    public UIEventListener continuebtn;
    public UIEventListener mainbtn;
    public UIEventListener settingbtn;
    public List<UILabel> taskstarlabel;
    /// <summary>
    /// Set after the first fill, so the star text is built once per component lifetime and later
    /// enables reuse it.
    /// </summary>
    bool starflag = false;
    public UILabel titlename;
    // Use this for initialization
    void Start()
    {
        continuebtn.onClick = ClickContinueBtn;
        mainbtn.onClick = ClickMainBtn;
        settingbtn.onClick = setBtn;
    }
    public void init_ui_info()
    {
        int temp = TasksController.instance.curlevelnum;
        // Level numbers are zero-based with six per group: 13 gives 13/6+1 = 3 and 13%6+1 = 2, so
        // "Level 3-2".
        titlename.text = "Level " + (temp / 6 + 1) + "-" + (temp % 6 + 1);
        starinfo();
    }
    public void starinfo()
    {
        if (starflag==false)
        {
            LevelStar temp_info=new LevelStar();
            // Exactly three stars are shown, so StarList and taskstarlabel each need at least
            // three entries.
            for (int i=0;i<3;i++)
            {
                temp_info = TasksController.instance.StarList[i];
                taskstarlabel[i].text =(i+1)+". ";
                // type picks the objective kind and sontype holds its parameter or sub-kind; an
                // unmatched type or sontype leaves only the number prefix.
                switch (temp_info.type)
                {
                    case 1:
                        taskstarlabel[i].text += "complete the level";
                        break;
                    case 2:
                        // Here sontype is shown as a percentage.
                        taskstarlabel[i].text += "at least " + temp_info.sontype + "% HP";
                        break;
                    case 3:
                        switch (temp_info.sontype)
                        {
                            case 0:
                                taskstarlabel[i].text += "kill all enemy";
                                break;
                            case 1:
                                taskstarlabel[i].text += "shoot down all the fighters";
                                break;
                            case 2:
                                taskstarlabel[i].text += "destroy all buildings";
                                break;
                            case 3:
                                taskstarlabel[i].text += "destroy all warships";
                                break;
                        }
                        break;
                    case 4:
                        switch (temp_info.sontype)
                        {
                            case 0:
                                taskstarlabel[i].text += "protect all friendly units";
                                break;
                            case 1:
                                taskstarlabel[i].text += "protect all friendly fighters";
                                break;
                            case 2:
                                taskstarlabel[i].text += "protect all friendly buildings";
                                break;
                            case 3:
                                taskstarlabel[i].text += "protect all friendly warships";
                                break;
                        }
                        break;
                    case 5:
                        // Divides sontype by 60 to show minutes, so 300 shows as "5 min".
                        taskstarlabel[i].text += "finish the level in " + temp_info.sontype / 60 + " min";
                        break;
                    case 6:
                        taskstarlabel[i].text += "latent task success";
                        break;
                    case 7:
                        taskstarlabel[i].text += "success the speed competition";
                        break;
                }
            }
            starflag = true;
        }
     }
    public void enable()
    {
        if (pauseobj == null)
        {
            pauseobj = this.gameObject;
        }
        init_ui_info();
        NGUITools.SetActive(pauseobj,true);
    }
    public void ClickContinueBtn(GameObject btn)
    {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
        GameUIController.instance.disable_pauseui_level();
    }
    public void ClickMainBtn(GameObject btn)
    {
		Platform.HideFeatureView();
        // Tells the menu scene to open on its main page.
        MenuUIController.beginshow = BeginShow.main;
        // Restores normal time speed for the scene being loaded.
        Time.timeScale = 1;
        Application.LoadLevel(2);
        // Value 1 is what Piece_item checks to route clicks to MenuUIController.
        MidLoading.loadlevel = 1;
    }
    public void setBtn(GameObject btn)
    {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
        disable();
        GameUIController.instance.enable_optionui();
    }

    public void disable()
    {
        NGUITools.SetActive(pauseobj,false);
    }
    void OnEnable()
    {
        // Runs each time the panel activates, including through enable.
        StartCoroutine(IShowFullScreen());
    }
    void Disable()
    {
        StopCoroutine(IShowFullScreen());
    }
    IEnumerator IShowFullScreen()
    {
        // Waits three seconds through WaitForUnscaledTime before requesting full-screen ad 11.
        yield return StartCoroutine(new WaitForUnscaledTime(3));
        ADManager.Instance.ShowFullScreenAd(11);
    }
}
