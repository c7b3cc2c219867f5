/*
 * Runs a time-limited survival task. It uses the same five-second countdown as the challenge: at
 * the first step it shows the step's hint, and at the last it hides the hint and spawns the step's
 * enemies and friends. timeoflimit then counts down, and reaching zero ends the task as a success.
 * During play, AI planes are reset around the player about once per second. The static instance is
 * set in MyStart only when empty and cleared in MyEnd.
 */
using UnityEngine;

public class SurvivalTask : BaseTask
{

    public float timeoflimit;
    public int enemynum;
    public static SurvivalTask instance;
    /// <summary>
    /// Accumulates frame time between the periodic AI plane resets.
    /// </summary>
    float timecal = 0;
    public override void MyUpdate()
    {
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
            if (stoptime >= 5f)
            {
                stoptime = 0;
                timebegin = false;
            }
        }
        else if (!FinishState)
        {
            base.MyUpdate();
            // The remaining time is clamped to 0 on expiry before it is shown, so the display
            // never goes negative.
            timeoflimit = timeoflimit - Time.deltaTime;
            if (timeoflimit <= 0)
            {
                FinishState = true;
                timeoflimit = 0;
                isSuccess = true;
            }
            UIController.instance.show_time(timeoflimit);
            timecal += Time.deltaTime;
            // The check is strictly greater than one second, and the remainder is dropped on
            // reset, so each interval is slightly longer than a second.
            if (timecal > 1f)
            {
                timecal = 0;
                AIPool.instance.aiplane_reset(plane_smothfollow.instance.transform);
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
        // Seconds left, taken from the current step and lowered by frame time in MyUpdate.
        timeoflimit = cur_step.timelimit;
    }
    public override void MyEnd()
    {
        base.MyEnd();
        if (instance != null)
        {
            instance = null;
        }
    }

    public override void timeone()
    {
        base.timeone();
        if (!one)
        {
            one = true;
            UIController.instance.show_hitinfo(cur_step.hitinfo);
            UIController.instance.hitinfo_appear();
        }
    }
    public override void timetwo()
    {
        base.timetwo();
        if (!two)
        {
            two = true;
        }
    }
    public override void timethree()
    {
        base.timethree();
        if (!three)
        {
            three = true;
        }
    }
    public override void timefour()
    {
        base.timefour();
        if (!four)
        {
            four = true;
            UIController.instance.hitinfo_disappear();
            creat_NPC();
        }
    }

    //生成npc
    public void creat_NPC()
    {
        // One creat_AI call per enemy entry, then one creat_AI_Fri call per friendly entry, in
        // list order.
        for (int i = 0; i < cur_step.enemy_id_num.Count; i++)
        {
            AIPool.instance.creat_AI(cur_step.enemy_id_num[i]);
        }
        for (int i = 0; i < cur_step.fri_id_num.Count; i++)
        {
            FriendPool.instance.creat_AI_Fri(cur_step.fri_id_num[i]);
        }
    }
}
