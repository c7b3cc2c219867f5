/*
 * Fills and drives the team-deathmatch pause panel. enable caches the panel's own GameObject and
 * calls init_ui_info. That call pulls fight records from the AI pool, the friendly pool and the
 * player, ranks them with sortinfo, and writes the top five of each side and their summed scores
 * into the label rows; enable then shows the panel. The buttons wired in Start do one of three
 * things: resume through GameUIController, end the match and open results, or hide this panel and
 * open options. pauseobj is set only in enable, so enable must run before disable.
 */
using UnityEngine;
using System.Collections.Generic;
public class PauseUITDM : MonoBehaviour
{
    GameObject pauseobj;
    public UIEventListener continuebtn;
    public UIEventListener quitbtn;
    public UIEventListener settingbtn;
    public UILabel timelabel;
    /// <summary>
    /// Fetched fresh on every init_ui_info call; sortinfo reorders these records in place.
    /// </summary>
    List<planefightinfo> enemyfightinfo;
    /// <summary>
    /// Friendly records, with the player's own record appended on each init_ui_info call.
    /// </summary>
    List<planefightinfo> frifightinfo;
    /// <summary>
    /// Row widgets per side; init_ui_info indexes rows 0 to 4, so each list needs at least five
    /// entries.
    /// </summary>
    public List<UIfightinfo> infoLabelsFri;
    public List<UIfightinfo> infoLabelsAI;
    public UILabel friScore;
    public UILabel aiScore;
	// Use this for initialization
	void Start ()
    {
        continuebtn.onClick = OnClickcontinueBtn;
        quitbtn.onClick = OnClickquitBtn;
        settingbtn.onClick = OnClicksetBtn;
	}
    public void init_ui_info()
    {
        timelabel.text = MyMath.TimeSet(TasksController.instance.CurTask.TimeCal);
        enemyfightinfo = AIPool.instance.GetFightInfo();
        frifightinfo = FriendPool.instance.GetFightInfo();
        // Appending the player here lets sortinfo rank the player among the allies.
        frifightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());
        sortinfo();
        int aiscore = 0;
        int frscore = 0;
        // Always five rows per side. Missing entries blank their row. Entries beyond the fifth are
        // neither shown nor scored, because scores are summed inside this loop.
        for (int i=0;i<5;i++)
        {
            if (i<enemyfightinfo.Count)
            {
                aiscore += enemyfightinfo[i].selfinfo.killnum_plane;
                // The rank is the 1-based row number after sorting, and planeindex must be a valid
                // index into ai_names.
                infoLabelsAI[i].name.text = (i+1) +". "+ GlobalInf.ai_names[enemyfightinfo[i].planeindex];
                infoLabelsAI[i].kill.text = "" + enemyfightinfo[i].selfinfo.killnum_plane;
                infoLabelsAI[i].death.text = "" + enemyfightinfo[i].selfinfo.diednum;
            }
            else
            {
                infoLabelsAI[i].name.text = "";
                infoLabelsAI[i].kill.text = "";
                infoLabelsAI[i].death.text = "";
            }
            //---inffri---
			
			if (i<frifightinfo.Count)
            {
                frscore += frifightinfo[i].selfinfo.killnum_plane;
				// An entry whose planeindex is -1 is labelled "You" instead of being looked up in
				// fri_names.
				if (frifightinfo[i].planeindex == -1)
				{
					infoLabelsFri[i].name.text = (i+1) +". You";
					// The "You" row gets its own background instead of the alternating pattern.
					infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangC_TZ";
				}
				else
				{
                	infoLabelsFri[i].name.text = (i+1) +". "+ GlobalInf.fri_names[frifightinfo[i].planeindex];
				//----infkuang---
				if (i%2 ==0)
				{
					infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
				}
				else
					infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";

				}
                infoLabelsFri[i].kill.text = "" + frifightinfo[i].selfinfo.killnum_plane;
                infoLabelsFri[i].death.text = "" + frifightinfo[i].selfinfo.diednum;
            }
            else
            {
                infoLabelsFri[i].name.text ="";
                infoLabelsFri[i].kill.text = "";
                infoLabelsFri[i].death.text = "";
				// Empty rows get the same alternation, so a row that showed "You" in an earlier
				// fill loses that highlight once it is blank.
				if (i%2 ==0)
				{
					infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
				}
	            else
					infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
            }
        }
        // Each score is the summed plane kills of the displayed rows only.
        aiScore.text ="Score:"+aiscore;
        friScore.text ="Score:"+frscore;
    }
    /// <summary>
    /// Bubble-sorts both lists in place, most plane kills first and, on equal kills, fewer deaths
    /// first. index keeps the last swap position, so the next pass stops there; a pass with no swap
    /// leaves index at 0 and ends the loop. Example, kills [1,3,2]: the first pass swaps twice to
    /// reach [3,2,1] with index 1, and the second pass compares only positions 0 and 1, swaps
    /// nothing, and stops. Lists of zero or one entry skip the loop.
    /// </summary>
    public void sortinfo()
    {
        int index;
		int i;
		int j;
		
        //------------enemyinfo---
        for (i = enemyfightinfo.Count - 1; i > 0; i=index)
        {
            index = 0;
            for (j= 0; j< i; j++)
            {
                if (enemyfightinfo[j].selfinfo.killnum_plane < enemyfightinfo[j + 1].selfinfo.killnum_plane)
                {
                    index = j;
                    planefightinfo temp = enemyfightinfo[j];
                    enemyfightinfo[j] = enemyfightinfo[j + 1];
                    enemyfightinfo[j + 1] = temp;
                }
                else if(enemyfightinfo[j].selfinfo.killnum_plane==enemyfightinfo[j + 1].selfinfo.killnum_plane)
                {
                    // On equal kills, the entry with more deaths moves down; entries equal on both
                    // values keep their order.
                    if (enemyfightinfo[j].selfinfo.diednum > enemyfightinfo[j + 1].selfinfo.diednum)
                    {
                        index = j;
                        planefightinfo temp = enemyfightinfo[j];
                        enemyfightinfo[j] = enemyfightinfo[j + 1];
                        enemyfightinfo[j + 1] = temp;
                    }
                }
            }
        }
        //-------friendinfo---
        
        for (i = frifightinfo.Count - 1; i > 0; i=index)
        {
            index = 0;
            for (j= 0; j< i; j++)
            {
                if (frifightinfo[j].selfinfo.killnum_plane < frifightinfo[j + 1].selfinfo.killnum_plane)
                {
                    index = j;
                    planefightinfo temp = frifightinfo[j];
                    frifightinfo[j] = frifightinfo[j + 1];
                    frifightinfo[j + 1] = temp;
                }
                else if(frifightinfo[j].selfinfo.killnum_plane==frifightinfo[j + 1].selfinfo.killnum_plane)
                {
                    if (frifightinfo[j].selfinfo.diednum > frifightinfo[j + 1].selfinfo.diednum)
                    {
                        index = j;
                        planefightinfo temp = frifightinfo[j];
                        frifightinfo[j] = frifightinfo[j + 1];
                        frifightinfo[j + 1] = temp;
                    }
                    
                }
            }
        }
    }
    public void OnClickcontinueBtn(GameObject btn)
    {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
        GameUIController.instance.disable_pause_tdm();
    }
    public void OnClickquitBtn(GameObject btn)
    {
        // Before showing results, quitting marks the player dead and the task and game as over.
        PlaneMoveController.instance.isdied = true;
        TasksController.instance.is_gameover = true;
        GlobalInf.gameover = true;
        MonoInstance<AudioController>.instance.stopgamemusic();
        // Restores normal time speed for the result screen.
        Time.timeScale = 1;
        disable();
        GameUIController.instance.enable_result_tdm();
    }
    public void OnClicksetBtn(GameObject btn)
    {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
        disable();
        GameUIController.instance.enable_optionui();
    }
    public void enable()
    {
        if (pauseobj == null)
        {
            pauseobj = this.gameObject;
        }
        // Records are refreshed before the panel is activated, so each opening shows current
        // figures.
        init_ui_info();
        NGUITools.SetActive(pauseobj, true);
    }
    public void disable()
    {
        NGUITools.SetActive(pauseobj, false);
    }
}
