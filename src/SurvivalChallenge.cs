/*
 * SurData holds one challenge mode's tables: enemies and attack value per wave, plus reward lists.
 * SurvivalChanllenge runs a 20-wave survival challenge. MyStart picks the wave tables for
 * GlobalInf.chanllenge_mode, then spawns five planes around the player and disables all AI. When
 * CheckNum receives zero outside a countdown, the task either ends in success after wave 20 or
 * starts a five-second countdown. The countdown's callbacks announce the next wave and spawn it at
 * the end. Between countdowns MyUpdate runs the base update and ends the task as failed once the
 * player plane has died.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SurData
{
    public ChallengeData challdata = new ChallengeData();
    public GameChaInfo gcinfo = new GameChaInfo();
    /// <summary>
    /// cread_wave_enemy indexes enemynum and enemyatt by wave number minus one, so a 20-wave run
    /// reads entries 0 to 19.
    /// </summary>
    public List<int> enemynum = new List<int>();
    public List<int> enemyatt = new List<int>();
    public List<int> explist = new List<int>();
    public List<int> moneylist = new List<int>();
    public List<int> gemlist = new List<int>();
    public List<int> piecelist = new List<int>();
    public List<int> gailvlist = new List<int>();
}
public class SurvivalChanllenge : BaseTask
{
    public int curwave;
    List<int> wavelist;
    List<int> waveAttlist;
    public static SurvivalChanllenge instance;
    public override void MyUpdate()
    {
        // stoptime grows each frame, and the floor values 1, 3, 4 and 5 call the step callbacks. A
        // floor value holds for many frames, so the one to four flags make each step act only
        // once; nothing runs while the floor is 2.
        if (timebegin)
        {
            stoptime = stoptime + Time.deltaTime;
            if (Mathf.FloorToInt(stoptime) == 1)
            {
                timeone();
            }
            else if (Mathf.FloorToInt(stoptime) == 3)
            {
                timetwo();
            }
            else if (Mathf.FloorToInt(stoptime) == 4)
            {
                timethree();
            }
            else if (Mathf.FloorToInt(stoptime) == 5)
            {
                timefour();
            }
            // The reset happens in the same frame that first reaches 5 seconds, so timefour runs
            // in that frame and play resumes on the next.
            if (stoptime >= 5f)
            {
                stoptime = 0;
                timebegin = false;
            }
        }
        else if (!FinishState)
        {
            base.MyUpdate();
            // Player death during play ends the challenge as a failure.
            if (plane_smothfollow.instance.isdied)
            {
                FinishState = true;
                isSuccess = false;
            }
        }
    }

    public override void MyStart()
    {
        base.MyStart();
        if (instance == null)
        {
            instance = this;
        }
        // TasksController.curwave is kept at curwave minus two after each cleared wave. It is -1
        // at the start, 0 after wave 1 is cleared and 19 after wave 20.
        curwave = 1;
        TasksController.instance.curwave = -1;
        wavelist = new List<int>();
        waveAttlist = new List<int>();
        // Modes 0 to 2 select the matching surdata entry; any other value keeps the empty lists
        // created just above.
        switch (GlobalInf.chanllenge_mode)
        {
            case 0:
                wavelist = DataController.instance.surdata[0].enemynum;
                waveAttlist = DataController.instance.surdata[0].enemyatt;
                break;
            case 1:
                wavelist = DataController.instance.surdata[1].enemynum;
                waveAttlist = DataController.instance.surdata[1].enemyatt;
                break;
            case 2:
                wavelist = DataController.instance.surdata[2].enemynum;
                waveAttlist = DataController.instance.surdata[2].enemyatt;
                break;
        }
        AIPool.instance.creat_plane_random(plane_smothfollow.instance.m_Transform, 5, 0);
        AIPool.instance.DisableAllAI();
    }
    public void CheckNum(int num)
    {
        // Zero reports during a countdown are ignored, so a wave is not counted twice before the
        // next one spawns.
        if (num == 0 && !timebegin)
        {
            if (curwave == 20)
            {
                FinishState = true;
                isSuccess = true;
                TasksController.instance.curwave = 19;
            }
            else
            {
                // curwave is raised before the countdown, so after wave 1 is cleared the messages
                // name wave 2 and the spawn reads index 1.
                timebegin = true;
                curwave = curwave + 1;
                TasksController.instance.curwave = curwave - 2;
                // Clearing the step flags lets the next countdown show its messages and spawn
                // again.
                one = false;
                two = false;
                three = false;
                four = false;
            }
        }
    }
    public override void MyEnd()
    {
        base.MyEnd();
        if (instance != null)
        {
            // Clearing the static reference lets the next run's MyStart register itself, because
            // MyStart only sets instance when it is null.
            instance = null;
        }
    }

    public override void timeone()
    {
        base.timeone();
        if (!one)
        {
            one = true;
            UIController.instance.show_hitinfo("wave " + curwave + " will begin in 4 sec.");
            // The hint panel is shown at the first step and hidden in timefour, when the wave
            // spawns.
            UIController.instance.hitinfo_appear();
        }
    }
    public override void timetwo()
    {
        base.timetwo();
        if (!two)
        {
            two = true;
            UIController.instance.show_hitinfo("wave " + curwave + " will begin in 3 sec.");
        }
    }
    public override void timethree()
    {
        base.timethree();
        if (!three)
        {
            three = true;
            UIController.instance.show_hitinfo("wave " + curwave + " will begin in 2 sec.");
        }
    }
    public override void timefour()
    {
        base.timefour();
        if (!four)
        {
            four = true;
            UIController.instance.show_hitinfo("wave " + curwave + " will begin in 1 sec.");
            UIController.instance.hitinfo_disappear();
            cread_wave_enemy();
        }
    }

    public void cread_wave_enemy()
    {
        // Wave 2, for example, spawns wavelist[1] planes with attack value waveAttlist[1] around
        // the player.
        AIPool.instance.creat_plane_random(plane_smothfollow.instance.m_Transform, wavelist[curwave - 1], waveAttlist[curwave - 1]);
    }
}
