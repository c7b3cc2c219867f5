/*
 * Shows a popup with the player's rank name, experience bar and rank flag. enable activates the
 * object, fills it from MenuPlayerprefs through initinfo, shrinks it to 0.1 and plays
 * PopWinAnimation forward shortly afterwards. The close button plays the same clip backwards and
 * then calls disable, which returns the menu state and deactivates the popup. isshow stops a
 * second close while the first is running.
 */
using UnityEngine;

public class JunxianUI : MonoBehaviour {
    public UIEventListener closebtn;
    public Animation scaleanima;
    public UISlider expslider;
    public UISprite currankflag;
    public UILabel name_label;
    public UILabel exp_label;
    public UISprite[] selectflag;
    public UISlider infoslider;

    GameObject objui;

    bool isshow;

	// Use this for initialization
	void Start () {
        // Assigning onClick replaces any handler already set, rather than adding to it.
        closebtn.onClick = OnClickcloseBtn;
    }

    public void enable()
    {
        if(objui == null)
        {
            objui = gameObject;
        }

        UnityVersionUtil.SetActiveRecursive(objui, true);

        initinfo();

        isshow = true;
        scaleanima.Stop();
        scaleanima.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        // The delay is about two frames after activation.
        Invoke("animplay", Time.deltaTime * 2);
    }

    public void animplay()
    {
        scaleanima["PopWinAnimation"].time = 0;
        scaleanima["PopWinAnimation"].speed = 1;
        scaleanima.Play();
    }

    public void initinfo()
    {
        expdata exp = MenuPlayerprefs.instance.GetExp();
        
        name_label.text = exp.name;
        // Flags lit on an earlier opening are turned off, so only the current rank shows.
        for (int i = 0; i < selectflag.Length; i++)
        {
            selectflag[i].enabled = false;
        }
        // Level 19 and above is treated as the top rank: full bar, no text, the sprite "19."+name
        // and selectflag[18]. Below that, level n lights selectflag[n-1].
        if (exp.level >= 19)
        {
            expslider.value = 1;
            exp_label.text = string.Empty;

            currankflag.spriteName = "19." + exp.name;
            selectflag[18].enabled =true;
            currankflag.SetDimensions(60, 52);
        }
        else
        {
            // The cast keeps the division from truncating, e.g. 30/120 gives 0.25 rather than 0.
            expslider.value = (float)exp.curexp / exp.maxexp;
            exp_label.text = ""+exp.curexp+"/"+exp.maxexp;
            currankflag.spriteName = ""+exp.level+"."+exp.name;
            // Ranks 15 and above use a 60x52 sprite size; lower ranks use 54x59.
            if(exp.level>=15)
            {
                currankflag.SetDimensions(60, 52);
            }
            else
            {
                currankflag.SetDimensions(54, 59);
            }
            selectflag[exp.level-1].enabled =true;
        }

        // Level 2 maps to 0 and level 18 to 1, e.g. level 10 gives 0.5.
        infoslider.value = (exp.level-2) / 16f;
    }

    public void OnClickcloseBtn(GameObject btn)
    {
        if(isshow)
        {
            isshow = false;
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
            scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
            scaleanima["PopWinAnimation"].speed = -1;
            scaleanima.Play();
            // disable is scheduled for the clip's length, so it runs after the reverse play ends.
            Invoke("disable", scaleanima.clip.length);
        }
    }

    public void disable()
    {
        // A back press during the close animation runs this at once; the pending call is then
        // dropped, so the state is popped once.
        CancelInvoke("disable");
        // Resets the scale so the next enable starts from the same small size.
        scaleanima.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        MenuBackController.instance.BackMenuUIstate();

        UnityVersionUtil.SetActiveRecursive(objui, false);
    }
}
