/*
 * Shows a brief hint panel for a given hint kind, then hides it on its own. enable sets the label
 * text, shows the panel, marks the menu state as the hint, plays the fade-in and schedules
 * oneslater by name. oneslater plays the fade backwards and schedules disable, which hides the
 * panel and restores the previous menu state. While a hint is showing, further enable calls are
 * ignored.
 */
using UnityEngine;

public class hitinfoUI : MonoBehaviour
{
    private GameObject uiobj;

    public TweenAlpha planeanima;

    public UILabel hitinfolabel;

    /// <summary>
    /// Set when a hint starts and cleared in disable, so a second hint during the roughly 1.6
    /// second cycle is dropped, not queued.
    /// </summary>
    private bool isshow;

    public void enable(hitinfoid curinfo, string name)
    {
        if (uiobj == null)
        {
            uiobj = gameObject;
        }
        if (!isshow)
        {
            isshow = true;
            // A hint kind without a case keeps the previous label text; name is used only for rank
            // and garageweapon.
            switch (curinfo)
            {
                case hitinfoid.rank:
                    hitinfolabel.text = "\"" + name + "\" rank required.";
                    break;
                case hitinfoid.battlelock:
                    hitinfolabel.text = "Please complete the front levels.";
                    break;
                case hitinfoid.battlestar:
                    hitinfolabel.text = "The number of stars obtained is insufficient.";
                    break;
                case hitinfoid.levellock:
                    hitinfolabel.text = "Please complete the front levels.";
                    break;
                case hitinfoid.challengetimes:
                    hitinfolabel.text = "Please wait, you don't have times.";
                    break;
                case hitinfoid.challengelevel:
                    hitinfolabel.text = "Pass the required level in battle mode to unlock.";
                    break;
                case hitinfoid.garageweapon:
                    hitinfolabel.text = "\"" + name + "\" can be equipped on the Fighter.";
                    break;
                case hitinfoid.boxnull:
                    hitinfolabel.text = "Please buy one box.";
                    break;
                case hitinfoid.box_star:
                    hitinfolabel.text = "Stars are not enough!";
                    break;
                case hitinfoid.box_claim:
                    hitinfolabel.text = "You have received the rewards";
                    break;
                case hitinfoid.ship_click:
                    hitinfolabel.text = "You found me!";
                    break;
            }
            NGUITools.SetActive(uiobj, true);
            MenuBackController.instance.ChangeMenuUIstate(MenuUIState.hitinfoui);
            planeanima.PlayForward();
            // Invoke finds methods by name, so renaming oneslater or disable stops the panel from
            // hiding. Timing: 1 s shown, then 0.6 s fading out.
            Invoke("oneslater", 1f);
        }
    }

    public void oneslater()
    {
        planeanima.PlayReverse();
        Invoke("disable", 0.6f);
    }

    public void disable()
    {
        if (UnityVersionUtil.IsActive(uiobj))
        {
            NGUITools.SetActive(uiobj, false);
            // A screen opened over the hint has already replaced its state.
            if (MenuBackController.instance.curstate == MenuUIState.hitinfoui)
            {
                MenuBackController.instance.BackMenuUIstate();
            }
            // Reset only when the panel was active.
            isshow = false;
        }
    }
}
