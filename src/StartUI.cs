/*
 * Fills a level-start panel from saved progress and the level tables, and spends energy to start
 * that level when the start button is clicked. enable activates the panel's own GameObject and
 * then calls init_ui_info, which stores the level number and first-clear flag and fills the star,
 * condition, reward, title and drop slots. OnClickstartBtn depends on curlevelinfo, levelnum and
 * islevelfirst from that earlier init_ui_info call. It either sets GlobalInf and moves to the next
 * scene, or plays a sound and opens the charge UI.
 */
using UnityEngine;

public class StartUI : MonoBehaviour
{

    /// <summary>
    /// Set to this component's own GameObject on the first enable call and reused by disable.
    /// </summary>
    GameObject uiobj;
    public UILabel titlename;
    public UISprite[] bigstar, smallstar;
    public UILabel[] starinfo;
    public UIEventListener startbtn;
    public UILabel energylabel, explabel, moneylabel;
    public GameObject[] getobj;
    public Piece_item[] getpieceitem;
    level_info curlevelinfo;
    int levelnum;//当前游戏关卡数
    /// <summary>
    /// Read from getlevel_first; the value 1 makes the next start click send the extra event with 0
    /// and call SetLevel_first.
    /// </summary>
    int islevelfirst;

    void Start()
    {
        startbtn.onClick += this.OnClickstartBtn;
    }

    public void init_ui_info(int num)
    {
        levelnum = num;
        MenuPlayerprefs.instance.readAllLevel();
        islevelfirst = MenuPlayerprefs.instance.getlevel_first(num);//是否是首次通关
        // The saved star value keeps one decimal digit per star condition, lowest digit first, and
        // any nonzero digit counts as earned. Example: 101 gives digits 1, 0, 1, so small stars 0
        // and 2 are on, star 1 is off and bigstarnum is 2.
        int starnum = MenuPlayerprefs.instance.levelstar[num];
        int bigstarnum = 0;
        for (int i = 0; i < 3; i++)
        {
            if (starnum % 10 != 0)
            {
                bigstarnum++;
                smallstar[i].enabled = true;
            }
            else
            {
                smallstar[i].enabled = false;
            }
            starnum /= 10;
        }
        // Big stars are filled from the left by count only, so with 101 big stars 0 and 1 show and
        // 2 is hidden.
        for (int i = 0; i < 3; i++)
        {
            if (i < bigstarnum)
            {
                bigstar[i].enabled = true;
            }
            else
            {
                bigstar[i].enabled = false;
            }
        }
        curlevelinfo = MenuDataController.instance.levelinfo[num];
        LevelStar curlevelstar = new LevelStar();
        for (int i = 0; i < 3; i++)
        {
            // starid maps each of the three slots to a star condition; type picks the phrase and
            // sontype gives its parameter or variant. A type or sontype not matched below leaves
            // only the "n. " prefix.
            curlevelstar = MenuDataController.instance.starinfo[curlevelinfo.starid[i]];
            starinfo[i].text = (i + 1) + ". ";
            switch (curlevelstar.type)
            {
                case 1:
                    starinfo[i].text += "complete the level";
                    break;
                case 2:
                    starinfo[i].text += "at least " + curlevelstar.sontype + "% HP";
                    break;
                case 3:
                    switch (curlevelstar.sontype)
                    {
                        case 0:
                            starinfo[i].text += "kill all enemy";
                            break;
                        case 1:
                            starinfo[i].text += "shoot down all the fighters";
                            break;
                        case 2:
                            starinfo[i].text += "destroy all buildings";
                            break;
                        case 3:
                            starinfo[i].text += "destroy all warships";
                            break;
                    }
                    break;
                case 4:
                    switch (curlevelstar.sontype)
                    {
                        case 0:
                            starinfo[i].text += "protect all friendly units";
                            break;
                        case 1:
                            starinfo[i].text += "protect all friendly fighters";
                            break;
                        case 2:
                            starinfo[i].text += "protect all friendly buildings";
                            break;
                        case 3:
                            starinfo[i].text += "protect all friendly warships";
                            break;
                    }
                    break;
                case 5:
                    // sontype is divided by 60 to show minutes, so 180 is shown as "3 min".
                    starinfo[i].text += "finish the level in " + curlevelstar.sontype / 60 + " min";
                    break;
                case 6:
                    starinfo[i].text += "latent task success";
                    break;
                case 7:
                    starinfo[i].text += "success the speed competition";
                    break;
            }
        }
        energylabel.text = "-" + curlevelinfo.energy;
        explabel.text = "" + curlevelinfo.success_exp;
        moneylabel.text = "" + curlevelinfo.success_gold;
        //传过来的数字就是关卡的数字
        titlename.text = "level" + (num / 6 + 1) + "-" + (num % 6 + 1);
        // Two drop slots; a dropid of -1 means no drop and hides that slot's object, otherwise the
        // slot shows the looked-up piece with 1.
        for (int i = 0; i < 2; i++)
        {
            if (curlevelinfo.dropitem[i].dropid != -1)
            {
                PieceData curdata = MenuDataController.instance.Getdroppiece(curlevelinfo.dropitem[i].dropid);
                getpieceitem[i].enable(curdata, 1);
            }
            else
            {
                NGUITools.SetActive(getobj[i], false);
            }
        }
    }

    /// <summary>
    /// 点击开始按钮,开始选择的关卡
    /// </summary>
    public void OnClickstartBtn(GameObject btn)
    {
        // On success, a first clear sends the event with 0 and records the clear, and then every
        // start sends the event with 1. The mode and level are set on GlobalInf before nextscene
        // so the next scene can read them.
        if (MenuPlayerprefs.instance.DecEnergy(curlevelinfo.energy))
        {
            if (islevelfirst == 1)
            {
                Platform.flurryEvent_level(levelnum, 0);
                MenuPlayerprefs.instance.SetLevel_first(levelnum);
            }
            Platform.flurryEvent_level(levelnum, 1);
            GlobalInf.gamemode = TASKMODE.level;
            GlobalInf.CurrentLevel = levelnum;
            MenuUIController.instance.nextscene();
        }
        //获得能量,如果为0,就弹出存档能量界面,没有0,就减去关卡相应能量
        else
        {
            // Failure path: plays the button sound and opens the charge panel with argument 2
            // instead of starting.
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
            MenuUIController.instance.enable_chargeui(2);
        }
    }

    /// <summary>
    /// Activates the panel before filling it, so every open refreshes from the current saved
    /// progress for level curlv.
    /// </summary>
    public void enable(int curlv)
    {
        if (uiobj == null)
        {
            uiobj = this.gameObject;
        }
        NGUITools.SetActive(uiobj, true);
        init_ui_info(curlv);
    }

    public void disable()
    {
        NGUITools.SetActive(uiobj, false);
    }

}
