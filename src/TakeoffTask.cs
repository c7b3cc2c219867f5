/*
 * Runs a task in which the player's plane must fly within 100 units of the current step's
 * destination. MyStart must run first because it caches the destination and the main camera. Each
 * MyUpdate then either advances a four-second intro timer or, once the intro is over, runs the
 * base update and taskpointfun until FinishState is set. The intro calls timeone and timefour,
 * which show and hide the hint text and then place the destination object and spawn this step's
 * NPCs. showUIflag marks the destination each frame: a distance-scaled flag when it is on screen,
 * and an arrow clamped to the screen edge when it is not.
 */
using UnityEngine;

public class TakeoffTask : BaseTask
{
    public static  TakeoffTask instance;


    Vector3 Des_pos;
    public Transform DesObj;

    Camera maincam;
    Vector3 UIscreenpos; 
    float dirflagoffset;



    /// <summary>
    /// While timebegin is set, the intro timer takes the whole frame and no task logic runs.
    /// </summary>
    public override void MyUpdate()
    {
        if (timebegin)
        {
            stoptime += Time.deltaTime;
            // This is reached on every frame while stoptime is between 1 and 2, so timeone relies
            // on its one flag to act only once.
            if (Mathf.FloorToInt(stoptime) == 1)
            {
                timeone();
            }
            else if (Mathf.FloorToInt(stoptime) == 4)
            {
                timefour();
            }

            // Reaching 4 ends the intro in the same frame that timefour ran, so later frames fall
            // through to the task logic.
            if (stoptime >= 4)
            {
                stoptime = 0;
                timebegin = false;

            }
            return;
        }


        if (!FinishState)
        {
            base.MyUpdate();
            taskpointfun();

        }
    }

    public void taskpointfun()
    {
        minimapcontroller.instance.show_taskflag(Des_pos,true);
        showUIflag(Des_pos);


        // Success means coming within 100 world units of Des_pos. After FinishState is set,
        // MyUpdate stops calling this method.
        if (Vector3.Distance(plane_smothfollow.instance.plane_body.position,Des_pos) < 100)
        {
            minimapcontroller.instance.show_taskflag(Des_pos,false);
            FinishState = true;
            isSuccess = true;
        }
    }

    float scale_rate;
    Vector3 curscreenpos;
    public void showUIflag(Vector3 despos)
    {
        // A 32-unit UI margin converted to screen units, used to keep the arrow inside the screen
        // edges.
        dirflagoffset=32*GlobalInf.ratioReltoUI;
        curscreenpos=maincam.WorldToScreenPoint(despos);
        // The destination counts as visible only if it projects inside the screen rectangle and
        // lies in front of the camera (z > 0).
        if (curscreenpos.x>0 && curscreenpos.y>0 && curscreenpos.x<Screen.width && curscreenpos.y<Screen.height && curscreenpos.z>0)
        {
            // Example: at distance 1000, (2000-1000)/2000 + 0.6 = 1.1, which clamps to 1; at 2000
            // or more the value clamps to 0.6. The flag is therefore full size within 800 units.
            scale_rate=(2000-Vector3.Distance(despos,maincam.transform.position))/2000+0.6f;
            if (scale_rate<0.6f)
            {
                scale_rate=0.6f;
            }
            if (scale_rate>1)
            {
                scale_rate=1;
            }


            UIController.instance.Des_flagshow(curscreenpos,true,scale_rate);
            UIController.instance.Des_dirshow(Vector3.zero,false,0.6f);
        }
        else
        {


            // Same formula for the arrow with base 0.4, clamped to [0.4, 0.6]; at distance 1800 it
            // gives 0.1 + 0.4 = 0.5.
            scale_rate=(2000-Vector3.Distance(despos,maincam.transform.position))/2000+0.4f;
            if (scale_rate<0.4f)
            {
                scale_rate=0.4f;
            }
            if (scale_rate>0.6f)
            {
                scale_rate=0.6f;
            }
            float changeoffset=dirflagoffset*scale_rate;


            UIController.instance.Des_flagshow(Vector3.zero,false,0.6f);
            // In front of the camera but off screen: each axis that falls outside the screen is
            // pulled to changeoffset from that edge.
            if (curscreenpos.z>0)
            {
                UIscreenpos=curscreenpos;
                if (UIscreenpos.x<0)
                {
                    UIscreenpos.x=changeoffset;
                }
                if (UIscreenpos.x>Screen.width)
                {
                    UIscreenpos.x=Screen.width-changeoffset;
                }

                if (UIscreenpos.y<0)
                {
                    UIscreenpos.y=changeoffset;
                }
                if (UIscreenpos.y>Screen.height)
                {
                    UIscreenpos.y=Screen.height-changeoffset;
                }

                UIController.instance.Des_dirshow(UIscreenpos,true,scale_rate);
            }
            else
            {
                
                // Behind the camera the projection comes out mirrored, so both coordinates are
                // flipped. The side of the screen is then chosen from the destination's
                // camera-local x, and y is clamped.
                UIscreenpos=curscreenpos;
                UIscreenpos.x=Screen.width-UIscreenpos.x;
                UIscreenpos.y=Screen.height-UIscreenpos.y;
                if (maincam.transform.InverseTransformPoint(despos).x>0)
                {
                    UIscreenpos.x=Screen.width-changeoffset;
                    if (UIscreenpos.y<0)
                    {
                        UIscreenpos.y=changeoffset;
                    }
                    if (UIscreenpos.y>Screen.height)
                    {
                        UIscreenpos.y=Screen.height-changeoffset;
                    }
                }
                else
                {
                    UIscreenpos.x=changeoffset;

                    if (UIscreenpos.y<0)
                    {
                        UIscreenpos.y=changeoffset;
                    }
                    if (UIscreenpos.y>Screen.height)
                    {
                        UIscreenpos.y=Screen.height-changeoffset;
                    }
                }
		UIController.instance.Des_dirshow(UIscreenpos,true,scale_rate);
            }
        }

    }




    public override void MyStart()
    {
        base.MyStart();
        // Only the first instance is registered; MyEnd clears it.
        if (instance == null)
        {
            instance=this;
        }
        Des_pos = cur_step.despos;

        maincam=Camera.mainCamera;

        // If the plane starts below a height of 20, its speed is forced to zero.
        if (PlaneMoveController.instance.m_transform.position.y < 20)
        {
            PlaneMoveController.instance.speed = 0;
        }


    }

    public override void MyEnd()
    {
        base.MyEnd();
        if (instance != null)
        {
            instance = null;
        }

        // DesObj is dereferenced without a check here, so it must be assigned. The destination
        // object and both UI markers are hidden when the task ends.
        if (UnityVersionUtil.IsActive(DesObj.gameObject))
        {
            UnityVersionUtil.SetActiveRecursive(DesObj.gameObject,false);
        }
        UIController.instance.Des_dirshow(Vector3.zero,false,0.6f);
        UIController.instance.Des_flagshow(Vector3.zero,false,0.6f);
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

    public override void timefour()
    {
        base.timefour();
        if (!four)
        {
            four = true;

            UIController.instance.hitinfo_disappear();

            // The destination object is moved and shown only at the four-second mark, not at
            // MyStart.
            DesObj.position = Des_pos;
            UnityVersionUtil.SetActiveRecursive(DesObj.gameObject,true);

            creat_NPC();
        }
    }

    public void creat_NPC()
    {
        // One AI is created per listed id, so a repeated id spawns more than one.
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
