/*
 * Shows four challenge entries on a carousel that turns about the Y axis in 50-degree steps from 0
 * to 150. Touch drags rotate it directly. On release, Update snaps it to a neighboring step
 * through the last/next handlers, which start a timed glide ending on a step. The arrow widgets
 * fade out near either end. enable activates the panel and calls init_ui_info, which sets the
 * starting step and refreshes the entries.
 */
using UnityEngine;

public class ChallengeUI : MonoBehaviour
{
    private GameObject uiobj;
    public UIWidget lastwi,nextwi;
    public UIEventListener lastbtn, nextbtn;
    public Transform scrollpoint;
    private float sensitivityY = 0.5f;
	/// <summary>
	/// Degrees per entry; with four entries the steps are 0, 50, 100 and 150, matching the 150
	/// limit.
	/// </summary>
	private float scrollstep = 50;
	
    public Challenge_item[] challengeitem;

    public float rotationY = 0.0f;



    public float preRotationY;
    private float deltaposx;
	float starttime;
	float intervaltime;
	float endval;
  
    float scrollrate;
	bool scrollmoveflag;
	// Use this for initialization
	void Start () 
    {
		lastbtn.onClick = OnClicklastBtn;
		nextbtn.onClick = OnClicknextBtn;
	}
    public void init_ui_info(int id)
    {
        setbeginscroll(id);
        MenuPlayerprefs.instance.readChallenge();
        MenuPlayerprefs.instance.readAllLevel();
        for ( int i = 0 ; i< 4 ; i++)
        {
            challengeitem[i].enable();
        }
        Platform.flurryEvent_challenge(0, 3, 0);
    }
    /// <summary>
    /// Reloads saved data and returns the index of the first entry whose enable returns true, or -1
    /// if none does.
    /// </summary>
    public int Gethintinfo()
    {
        MenuPlayerprefs.instance.readchall_hint();
        MenuPlayerprefs.instance.readChallenge();
        MenuPlayerprefs.instance.readAllLevel();
        for (int i = 0; i < 4; i++)
        {
            if (challengeitem[i].enable())
            {
                return i;
            }
        }
        return -1;
    }
    public void setbeginscroll(int num)
    {
        // For example, entry 2 gives 100 degrees.
        rotationY = num * scrollstep;
        scrollpoint.localRotation = Quaternion.AngleAxis(rotationY, Vector3.up);
    }
	void Update () 
    {
        if (Input.touchCount > 0)
        {
            // Drags count only while the menu is in the challenge state, and a drag cancels any
            // running glide.
            if (Input.GetTouch(0).phase == TouchPhase.Moved&&MenuBackController.instance.curstate == MenuUIState.challengeui)
            {
                scrollmoveflag = false;
                preRotationY = rotationY;
                // Keeps the last non-zero horizontal delta, so the snap on release knows the drag
                // direction even if the final frame had no movement.
                if (Input.GetTouch(0).deltaPosition.x != 0)
                {
                    deltaposx = Input.GetTouch(0).deltaPosition.x;
                }
                rotationY -= Input.GetTouch(0).deltaPosition.x * sensitivityY;
                if (rotationY <= 0)
                {
                    rotationY = 0;
                }
                if (rotationY >= 150)
                {
                    rotationY = 150;
                }
                scrollpoint.localRotation = Quaternion.AngleAxis(rotationY, Vector3.up);
            }
        }
        if (Input.touchCount == 0)
        {
             // After a leftward drag (rotation rising), the carousel moves on if it is more than 8
             // degrees past a step and moves back otherwise. After a rightward drag it moves on
             // only beyond 42. Example: 108 after a left drag gives remainder 8, which is not over
             // 8, so it snaps back to 100.
             if (deltaposx < 0)
             {
                if ((int)rotationY % scrollstep > 8)
                {
                    OnClicknextBtn(null);
                }
                else if ((int)rotationY % scrollstep > 0)
                {
                    OnClicklastBtn(null);
                }
             }
             if (deltaposx > 0)
             {
                 if ((int)rotationY % scrollstep > 42)
                 {
                     OnClicknextBtn(null);
                 }
                 else if ((int)rotationY % scrollstep > 0)
                 {
                     OnClicklastBtn(null);
                 }
             }
             // Cleared so the snap runs once per release. A value already on a multiple of 50
             // gives remainder 0 and starts no glide.
             deltaposx = 0;
        }

        if (scrollmoveflag)
        {
            // The glide adds scrollrate, 62.5 degrees per second either way, until intervaltime
            // has passed. It then sets rotationY exactly to endval so frame-time drift is removed.
            if( (Time.time - starttime) < intervaltime)
            {
                rotationY += Time.deltaTime * scrollrate;
            }
            else
            {
                rotationY = endval;
                scrollmoveflag = false ;
            }
            scrollpoint.localRotation = Quaternion.AngleAxis(rotationY, Vector3.up);
        }


        // Each arrow is hidden within 20 degrees of its end.
        if (rotationY < 20)
        {
            lastwi.alpha = 0;
        }
        else
        {
            if(lastwi.alpha != 1)
            {
                lastwi.alpha = 1;
            }
        }
        if(rotationY > 130)
        {
            nextwi.alpha = 0 ;
        }
        else
        {
            if(nextwi.alpha != 1)
            {
                nextwi.alpha = 1 ;
            }
        }

    }

    public void OnClicklastBtn(GameObject btn)
    {
        // Ignored while a glide is running or when already at the first step.
        if (!scrollmoveflag && !(rotationY <= 0))
        {
            if (btn != null)
            {
                MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0);
            }
            scrollmoveflag = true;
            starttime = Time.time;
            intervaltime = 0.8f ;

            scrollrate = -scrollstep /intervaltime;
            endval = getEndVal(false);

            // The duration scales with the distance left, so the rate stays constant; from 108
            // down to 100 it is 8/50 × 0.8 = 0.128 s.
            intervaltime = (rotationY - endval) / scrollstep * intervaltime;
        }
    }

    public void OnClicknextBtn(GameObject btn)
    {
        if (!scrollmoveflag && !(rotationY >= 150))
        {
            if (btn != null)
            {
                MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0);
            }
            scrollmoveflag = true;
            starttime = Time.time;
            intervaltime = 0.8f;
            scrollrate = scrollstep / intervaltime;
            endval = getEndVal(true);
            intervaltime = (endval - rotationY) / scrollstep * intervaltime;
        }
    }
	/// <summary>
	/// Returns the next step above rotationY, or the step below it; going down from a value exactly
	/// on a step returns the previous step. Example: 100 gives 150 up and 50 down, and 108 gives
	/// 150 up and 100 down.
	/// </summary>
	public float getEndVal(bool isup)
    {
        if (isup)
        {
            return ((int)rotationY / (int)scrollstep + 1) * scrollstep;
        }
        else
        {
            if ((int)rotationY % scrollstep > 0)
            {
                return (int)rotationY / (int)scrollstep * scrollstep;
            }
            else
            {
                return ((int)rotationY / (int)scrollstep - 1) * scrollstep;
            }
        }
    }

    /// <summary>
    /// Activates the panel, then positions and refreshes the carousel at startid.
    /// </summary>
    public void enable(int startid)
    {
        if(uiobj == null)
        {
            uiobj = gameObject;
        }
        NGUITools.SetActive(uiobj,true);
        init_ui_info(startid);
    }
    public void disable()
    {
        NGUITools.SetActive(uiobj,false);
    }
}
