/*
 * Runs a landing task: it shows the airfield and a hint, points to the airfield on the minimap and
 * on screen, and succeeds when the plane's speed reaches zero. While timebegin is set, MyUpdate
 * runs a 4-second intro timer that calls timeone and timefour, whose one and four flags make each
 * act once. After the intro, each frame defers to base.MyUpdate and refreshes the markers through
 * showUIflag. MyStart records the static instance, the destination from cur_step and the main
 * camera. MyEnd clears the instance and hides the markers and the airfield.
 */
using UnityEngine;

public class LandingTask : BaseTask
{
    public static LandingTask instance;

    Vector3 jichangpos;
    public Transform jichangobj;

    Camera maincam;
    Vector3 UIscreenpos;
    float dirflagoffset;
    float scale_rate;

    Vector3 curscreenpos;
    public override void MyUpdate()
    {

        if (timebegin == true)
        {
            stoptime += Time.deltaTime;
            // The whole-second value stays 1 for every frame in [1,2), so timeone is called
            // repeatedly. timefour acts on the frame that brings stoptime to 4, provided that
            // frame leaves it below 5; the timer stops on the same frame.
            if (Mathf.FloorToInt(stoptime) == 1)
            {
                timeone();
            }
            else if (Mathf.FloorToInt(stoptime) == 4)
            {

                timefour();
            }
            if (stoptime >= 4f)
            {
                stoptime = 0;
                timebegin = false;
            }
        }
        else
        {
            if (FinishState == false)
            {
                base.MyUpdate();
                minimapcontroller.instance.show_taskflag(jichangpos, true);
                taskpointfun();

                // Only an exact speed of 0 completes the task.
                if (PlaneMoveController.instance.speed == 0)
                {
                    FinishState = true;
                    isSuccess = true;
                    minimapcontroller.instance.show_taskflag(jichangpos, false);
                }
            }
        }
    }

    public void taskpointfun()
    {
        minimapcontroller.instance.show_taskflag(jichangpos, true);
        showUIflag(jichangpos);

    }

    public void showUIflag(Vector3 despos)
    {
        // The arrow keeps a 32-UI-unit margin from the screen edge, converted to pixels.
        dirflagoffset = 32f * GlobalInf.ratioReltoUI;
        curscreenpos = maincam.WorldToScreenPoint(despos);
        // When the target projects inside the screen and in front of the camera (z > 0), the flag
        // is drawn at that point and the arrow is hidden.
        if (curscreenpos.x > 0 && curscreenpos.y > 0 && curscreenpos.x < Screen.width && curscreenpos.y < Screen.height && curscreenpos.z > 0)
        {
            // The flag shrinks with distance and is clamped to [0.6, 1]. At 1600 units the scale
            // is 0.8; at 2000 or more it is 0.6.
            scale_rate = (2000 - Vector3.Distance(despos, maincam.transform.position)) / 2000f + 0.6f;
            if (scale_rate < 0.6f)
            {
                scale_rate = 0.6f;
            }
            if (scale_rate > 1.0f)
            {
                scale_rate = 1.0f;
            }
            UIController.instance.Des_flagshow(curscreenpos, true, scale_rate);
            UIController.instance.Des_dirshow(Vector3.zero, false, 0.6f);
        }
        else
        {

            // The off-screen arrow uses the same formula on a 0.4 base, clamped to [0.4, 0.6],
            // e.g. 1800 units gives 0.5; the edge margin is scaled by it too.
            scale_rate = (2000 - Vector3.Distance(despos, maincam.transform.position)) / 2000f + 0.4f;
            if (scale_rate < 0.4f)
            {
                scale_rate = 0.4f;
            }
            if (scale_rate > 0.6f)
            {
                scale_rate = 0.6f;
            }
            dirflagoffset *= scale_rate;

            UIController.instance.Des_flagshow(Vector3.zero, false, 0.6f);

            // The target is in front but off-screen, so each axis is pinned inside the screen at
            // the margin.
            if (curscreenpos.z > 0)
            {
                UIscreenpos = curscreenpos;
                if (UIscreenpos.x < 0)
                {
                    UIscreenpos.x = dirflagoffset;
                }
                if (UIscreenpos.x > Screen.width)
                {
                    UIscreenpos.x = Screen.width - dirflagoffset;
                }
                if (UIscreenpos.y < 0)
                {
                    UIscreenpos.y = dirflagoffset;
                }
                if (UIscreenpos.y > Screen.height)
                {
                    UIscreenpos.y = Screen.height - dirflagoffset;
                }
                UIController.instance.Des_dirshow(UIscreenpos, true, scale_rate);

            }
            else
            {
                // Behind the camera the projection is mirrored, so it is flipped back. The left or
                // right edge is chosen from the sign of the target's camera-space x, and y is
                // clamped.
                UIscreenpos = curscreenpos;
                UIscreenpos.x = Screen.width - UIscreenpos.x;
                UIscreenpos.y = Screen.height - UIscreenpos.y;
                if (maincam.transform.InverseTransformPoint(despos).x > 0)
                {
                    UIscreenpos.x = Screen.width - dirflagoffset;
                    if (UIscreenpos.y < 0)
                    {
                        UIscreenpos.y = dirflagoffset;
                    }
                    if (UIscreenpos.y > Screen.height)
                    {
                        UIscreenpos.y = Screen.height - dirflagoffset;
                    }
                }
                else
                {
                    UIscreenpos.x = dirflagoffset;
                    if (UIscreenpos.y < 0)
                    {
                        UIscreenpos.y = dirflagoffset;
                    }
                    if (UIscreenpos.y > Screen.height)
                    {
                        UIscreenpos.y = Screen.height - dirflagoffset;
                    }
                }
                UIController.instance.Des_dirshow(UIscreenpos, true, scale_rate);
            }

        }
    }

    public override void MyStart()
    {
        base.MyStart();
        // The first task to start keeps the static slot; a later one leaves it alone.
        if (instance == null)
        {
            instance = this;
        }

        jichangpos = cur_step.despos;
        maincam = Camera.mainCamera;
    }
    public override void MyEnd()
    {
        base.MyEnd();
        if (instance != null)
        {
            instance = null;
        }
        UIController.instance.Des_dirshow(Vector3.zero, false, 0.6f);
        UIController.instance.Des_flagshow(Vector3.zero, false, 0.6f);
        UnityVersionUtil.SetActiveRecursive(jichangobj.gameObject, false);
    }

    public override void timeone()
    {
        base.timeone();
        if (one == false)
        {
            one = true;
            // At the 1-second mark the airfield is moved to the destination and shown, together
            // with the hint text.
            jichangobj.position = jichangpos;
            UnityVersionUtil.SetActiveRecursive(jichangobj.gameObject, true);

            UIController.instance.show_hitinfo(cur_step.hitinfo);
            UIController.instance.hitinfo_appear();
        }
    }

    public override void timefour()
    {
        base.timefour();
        if (four == false)
        {
            four = true;
            UIController.instance.hitinfo_disappear();

        }
    }

}
