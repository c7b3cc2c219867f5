/*
 * Tracks which menu screen is open and turns the Escape key into a back step for it. curstate
 * names the open screen and prestate is a stack of earlier states: ChangeMenuUIstate pushes the
 * old state and switches, BackMenuUIstate pops it. BackFun maps each state to the MenuUIController
 * calls that close that screen and, for the garage, challenge, battle and reward screens, reopen
 * the main menu; HomeFun and StoreGoFun repeat BackFun to walk further back.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuBackController : MonoBehaviour 
{
    /// <summary>
    /// Singleton reference; Awake keeps the first instance, so a later one leaves it pointing at
    /// the first, and OnDestroy clears it.
    /// </summary>
    public static MenuBackController instance;   
    public MenuUIState curstate;
    /// <summary>
    /// Stack of earlier states with the top at the end; ChangeMenuUIstate never pushes the same
    /// state twice in a row.
    /// </summary>
    public List<MenuUIState> prestate;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Update ()
    {
        // GetKeyUp fires once per release, so one press is one back step; on Android the back key
        // also arrives as Escape.
        if (Input.GetKeyUp(KeyCode.Escape))  
        {
            BackFun();
        }
    }

    /// <summary>
    /// Does nothing while GlobalInf.menuuifirst is true. The loading, hint, open-box and get-reward
    /// states ignore back, as does any state without a case.
    /// </summary>
    public void BackFun()
    {
        if (GlobalInf.menuuifirst == false)
        {
            switch (curstate)
            {
                case MenuUIState.loading:
                    break;
                case MenuUIState.hitinfoui:
                case MenuUIState.openboxui:
                    break;
                case MenuUIState.getreward:
                    break;
                case MenuUIState.mainui:
                    MenuUIController.instance.enable_exitui();
                    break;
                // Leaving the garage, challenge or battle screen first requests a full-screen ad
                // with the same arguments as MainUI.Start, then refreshes the plane time and
                // returns to the main menu.
                case MenuUIState.garageui:
                    ADManager.Instance.ShowFullScreenAd(10, 0.3f);
                    MenuUIController.instance.disable_garage(true);
                    MenuUIController.instance.show_planetime();
                    MenuUIController.instance.enable_mainui();
                    break;
                case MenuUIState.chargeui:
                    MenuUIController.instance.disable_chargeui();
                    break;
                case MenuUIState.challengeui:
                    ADManager.Instance.ShowFullScreenAd(10, 0.3f);
                    MenuUIController.instance.disable_challengeui();
                    MenuUIController.instance.show_planetime();
                    MenuUIController.instance.enable_mainui();
                    break;
                case MenuUIState.battleui:
                    ADManager.Instance.ShowFullScreenAd(10, 0.3f);
                    MenuUIController.instance.disable_battleui();
                    MenuUIController.instance.show_planetime();
                    MenuUIController.instance.enable_mainui();
                    break;
                // Level selection steps back into the battle screen rather than the main menu.
                case MenuUIState.levelui:
                    MenuUIController.instance.disable_levelui();
                    MenuUIController.instance.battleui.enable();
                    break;
                case MenuUIState.startui:
                    MenuUIController.instance.disable_startui();
                    break;
                case MenuUIState.rewardui:
                    MenuUIController.instance.disable_rewardui();
                    MenuUIController.instance.show_planetime();
                    MenuUIController.instance.enable_mainui();
                    break;
                // Upgrade returns to the garage with 0 instead of the plane MainUI has selected.
                case MenuUIState.upgradeui:
                    MenuUIController.instance.disable_upgradeui();
                    MenuUIController.instance.enable_garage(0);
                    break;
                case MenuUIState.confirm_buyplane:
                    MenuUIController.instance.garageui.confirmClose();
                    break;
                case MenuUIState.confirm_unlocklevel:
                    MenuUIController.instance.battleui.confirmClose();
                    break;
                case MenuUIState.showplaneui:
                    MenuUIController.instance.garageui.backshowarea(null);
                    break;
                case MenuUIState.showpieceui:
                    MenuUIController.instance.disable_pieceui();
                    break;
                case MenuUIState.showjunxian:
                    MenuUIController.instance.disable_junxianui();
                    break;
                case MenuUIState.getpiece:
                    MenuUIController.instance.disable_getpieceui();
                    break;
                case MenuUIState.challinfo:
                    MenuUIController.instance.disable_challinfoui();
                    break;
                // While the small full-screen ad is showing, the first back hides it and leaves
                // the exit dialog up; the next one closes the dialog.
                case MenuUIState.exitui:
                    if (Platform.IsFullScreenSmallShowing())
                    {
                        Platform.HideFullScreenSmall();
                    }
                    else
                    {
                        MenuUIController.instance.disable_exitui();
                    }
                    break;
                case MenuUIState.bonusui:
                    MenuUIController.instance.disable_dailybonusui();
                    break;
                case MenuUIState.optionui:
                    MenuUIController.instance.disable_optionui();
                    break;
                case MenuUIState.creditsui:
                    MenuUIController.instance.disable_creditsui();
                    break;

                case MenuUIState.sale1:
                    MenuUIController.instance.disable_saleui1();
                    break;
                case MenuUIState.sale2:
                    MenuUIController.instance.disable_saleui2();
                    break;
                case MenuUIState.boxinfo:
                    MenuUIController.instance.disable_boxinfoui();
                    break;
            }
        }
    }

    /// <summary>
    /// Each BackFun call moves curstate toward mainui. States the switch ignores leave curstate
    /// unchanged, and the loop then stops there.
    /// </summary>
    public void HomeFun()
    {
        if (curstate != MenuUIState.mainui)
        {
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
        }

        while (curstate != MenuUIState.mainui)
        {
            MenuUIState laststate = curstate;
            BackFun();
            if (curstate == laststate)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Backs out toward the main menu but stops as soon as a step lands in the garage. From the
    /// main menu it opens the store with null, so no second click sound plays. A step that leaves
    /// the state unchanged stops it where it is.
    /// </summary>
    public void StoreGoFun()
    {
        if (curstate != MenuUIState.garageui)
        {
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
            while (curstate != MenuUIState.mainui)
            {
                MenuUIState laststate = curstate;
                BackFun();
                if (curstate == MenuUIState.garageui || curstate == laststate)
                {
                    return;
                }
            }

            if (curstate == MenuUIState.mainui)
            {
                MenuUIController.instance.mainui.OnClickstoreBtn(null);
            }
        }
    }

    public void ChangeMenuUIstate(MenuUIState newstate)
    {
        // Every state change clears effectui first, whichever branch runs.
        MenuUIController.instance.effectui.clear();
        // Leaving a confirm dialog or a hint replaces the state without pushing it, so back never
        // returns to the dialog or the hint.
        if (curstate == MenuUIState.confirm_buyplane || curstate == MenuUIState.hitinfoui)
        {
            curstate = newstate;
        }
        else if(curstate == MenuUIState.confirm_unlocklevel)
        {
            curstate = newstate;
        }
        else if (curstate != newstate)
        {
            // Pushes curstate only if it is not already on top, then switches; asking for the
            // current state does nothing. Example: prestate [mainui], curstate garageui, new
            // upgradeui gives prestate [mainui, garageui].
            if (prestate.Count > 0)
            {
                if (prestate[prestate.Count - 1] != curstate)
                {
                    prestate.Add(curstate);
                }
            }
            else
            {
                prestate.Add(curstate);
            }
            curstate = newstate;
        }
    }

    /// <summary>
    /// Pops the top into curstate; with an empty stack nothing changes, not even effectui.
    /// </summary>
    public void BackMenuUIstate()
    {
        if (prestate.Count > 0)
        {
            curstate = prestate[prestate.Count - 1];
            prestate.RemoveAt(prestate.Count - 1);
            MenuUIController.instance.effectui.clear();
        }
    }

    void OnDestroy()
    {
        // Clears the static reference when this object, the kept one, is destroyed.
        if (instance == this)
        {
            instance = null;
        }
    }
}
