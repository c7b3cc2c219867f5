/*
 * Drives a level-select screen that pages through big levels 0..7, each holding six level items.
 * enable sets the page and init_ui_info shows only that page. show_info reads saved progress from
 * MenuPlayerprefs, passes a star digit to each item, and shows or hides the previous and next
 * arrows. The arrow buttons slide the old and new pages with TweenPositions, and Update disables
 * the old page after timerange. scrollmoveflag blocks another page turn during a slide.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelUI : MonoBehaviour
{
    GameObject uiobj;

    public List<biglevel> biglevels;
    public List<level_item_ui> levelitems;

    public Transform root;

    public bool runflag;

    public UIEventListener lastbtn;
    public UIEventListener nextbtn;

    public UIWidget lastwi;
    public UIWidget nextwi;

    int curbiglevelnum;//当前大关卡序号

    bool scrollmoveflag;
    int startindex;
    int endindex;
    Vector3 leftpos = new Vector3(-1000, 0, 0);
    Vector3 rightpos = new Vector3(1000, 0, 0);

    float temptime;
    float timerange = 1.1f;
    public TweenPosition[] animaPos;
    // Use this for initialization
    void Start()
    {

        lastbtn.onClick = onclicklastbtn;
        nextbtn.onClick = onclicknextbtn;
    }

    public void init_ui_info()
    {
        for(int i=0; i< biglevels.Count;i++)
        {
            // Stale tweens are switched off, and the current page is placed at the origin.
            animaPos[i].enabled = false;
            if (i == curbiglevelnum)
            {
                biglevels[i].enable();
                animaPos[i].transform.localPosition = Vector3.zero;
            }
            else
            {
                biglevels[i].disable();
            }
        }

        
        show_info();
    }

    public void show_info()
    {
        if (curbiglevelnum >= 0)
        {
            MenuPlayerprefs.instance.readAllLevel();
            // Each big-level value packs a millions digit checked as the unlock flag on the next
            // page, and six star digits with the first level in the lowest place.
            int packedstars = MenuPlayerprefs.instance.biglevelinfo[curbiglevelnum];
            int curlevel = MenuPlayerprefs.instance.curgamelevel;
            // Worked example: 1203100 keeps 203100, which gives the page's six levels the digits
            // 0, 0, 1, 3, 0, 2 in order.
            packedstars %= 1000000;
            // Page c covers items 6c to 6c+5, so pages 0 to 7 use 48 items.
            for (int j = curbiglevelnum * 6; j < curbiglevelnum * 6 + 6; j++)
            {
                levelitems[j].showUI(packedstars % 10, curlevel);
                packedstars /= 10;
            }
            if (curbiglevelnum >= 1)
            {
                lastwi.alpha = 1;
            }
            else
            {
                lastwi.alpha = 0;
            }
            // The next arrow shows only when a next page exists and its millions digit is 1.
            if (curbiglevelnum+ 1 <= 7)
            {
                if ((MenuPlayerprefs.instance.biglevelinfo[curbiglevelnum + 1] / 1000000) == 1)
                {
                    nextwi.alpha = 1;
                }
                else
                {

                    nextwi.alpha = 0;
                }
            }
            else
            {
                nextwi.alpha = 0;
            }
        }
    }

    public void onclicklastbtn(GameObject btn)
    {
        if (curbiglevelnum > 0 && !scrollmoveflag)
        {
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0);
            scrollmoveflag = true;
            startindex = curbiglevelnum;
            endindex = curbiglevelnum - 1;
            // The current page slides out to the right while the previous page enters from the
            // left. The 1.0 s duration ends 0.1 s before Update's cleanup.
            animaPos[startindex].from = Vector3.zero;
            animaPos[startindex].to = rightpos;
            animaPos[startindex].duration = timerange - 0.1f;
            animaPos[startindex].ResetToBeginning();

            animaPos[endindex].from = leftpos;
            animaPos[endindex].to = Vector3.zero;
            animaPos[endindex].duration = timerange - 0.1f;
            animaPos[endindex].ResetToBeginning();
            biglevels[endindex].enable();
            // The index changes before show_info, so the stars and arrows describe the incoming
            // page.
            curbiglevelnum--;
            show_info();

            animaPos[startindex].PlayForward();
            animaPos[endindex].PlayForward();
            temptime = 0;
        }
    }

    public void onclicknextbtn(GameObject btn)
    {
        if (curbiglevelnum < 7 && !scrollmoveflag)
        {
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0);
            scrollmoveflag = true;
            startindex = curbiglevelnum;
            endindex = curbiglevelnum + 1;
            animaPos[startindex].from = Vector3.zero;
            // The current page slides out to the left while the next page enters from the right.
            animaPos[startindex].to = leftpos;
            animaPos[startindex].duration = timerange - 0.1f;
            animaPos[startindex].ResetToBeginning();

            animaPos[endindex].from = rightpos;
            animaPos[endindex].to = Vector3.zero;
            animaPos[endindex].duration = timerange - 0.1f;
            animaPos[endindex].ResetToBeginning();
            biglevels[endindex].enable();
            curbiglevelnum++;
            show_info();

            animaPos[startindex].PlayForward();
            animaPos[endindex].PlayForward();
            temptime = 0;
        }
    }

    void Update()
    {
        if(scrollmoveflag==true)
        {
            temptime += Time.deltaTime;
            if(temptime>=timerange)
            {
                scrollmoveflag = false;
                temptime = 0;
                // After timerange the outgoing page is disabled and the incoming page is snapped
                // to the origin.
                biglevels[startindex].disable();
                animaPos[endindex].transform.localPosition = Vector3.zero;
            }
        }
    }

    public void enable(int level_index)
    {
        if(uiobj==null)
        {
            uiobj = gameObject;
        }
        NGUITools.SetActive(uiobj, true);
        curbiglevelnum = level_index;

        init_ui_info();
        // Clears any page turn that was in progress when the screen was reopened.
        scrollmoveflag = false;
    }

    public void disable()
    {
        NGUITools.SetActive(uiobj, false);
    }
}
