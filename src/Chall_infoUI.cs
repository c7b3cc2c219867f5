/*
 * Shows a pop-up with the name, rules text and up to three reward pieces for challenge modes 6 to
 * 9. enable activates the panel, plays the pop animation forward and fills the labels and piece
 * slots. The close button plays the same animation backward, and after the clip length disable
 * shrinks the panel, restores the menu state and hides it. isshow blocks a second close while one
 * is already running.
 */
using UnityEngine;
using System.Collections.Generic;
public class Chall_infoUI : MonoBehaviour
{
    private GameObject objui;

    public UIEventListener closebtn;

    public Animation scaleanima;

    private bool isshow = false;

    public UILabel name_label , info_label ;

    private List<PieceData> getpiecelist = new List<PieceData>();

    public Piece_item[] pieceitem;

    public GameObject[] pieceobj ;

    /// <summary>
    /// Indexed by challenge number minus 6, so the order must match cases 6 to 9 below.
    /// </summary>
    private string [] infocontent = new string[]
    {
        "1.There are 20 rounds enemy.\n2.Hold on as long as you can.\n3.You can earn diamonds, lots of experiences and even the pieces.",
        "1.It's team competition mode.\n2.Fight with your teammates.\n3.You can earn diamonds, lots of experiences and even the pieces.",
        "1.Your target is the enemy's buildings.\n2.Destroy the enemy's buildings and protect yours.\n3.You have 5 mins.\n4.You can earn diamonds, lots of experiences and even the pieces.",
        "1.All planes are enemies!\n2.You have 5 mins to fight.\n3.You can earn diamonds, lots of experiences and even the pieces."
    };
    void Start()
    {
        closebtn.onClick = OnClickcloseBtn;
    }
    public void enable(int challindex)
    {
        if (objui == null)
        {
            objui = gameObject;
        }
        UnityVersionUtil.SetActiveRecursive(objui, true);
        scaleanima["PopWinAnimation"].time = 0.0f;
        scaleanima["PopWinAnimation"].speed = 1.0f;
        scaleanima.Play();

        switch (challindex)
        {
                case 6:
                name_label.text = "Survival";
                break;
                case 7:
                name_label.text = "Team Death Match";
                break;
                case 8:
                name_label.text = "Defend The Base";
                break;
                case 9:
                name_label.text = "Free For All";
                break;
        }
        // challindex must be 6 to 9; other values leave the name unchanged and fall outside this
        // array's range.
        info_label.text = infocontent[challindex - 6];

        getpiecelist = MenuDataController.instance.GetChallengePiece(challindex);
        // Three slots are filled from the front of the list. Pieces beyond the third are not
        // shown, and slots without a piece are hidden.
        for (int i = 0; i < 3; i++)
        {
            if (i < getpiecelist.Count)
            {
                pieceitem[i].enable(getpiecelist[i] , 1);
                NGUITools.SetActive(pieceobj[i], true);
            }
            else
            {
                NGUITools.SetActive(pieceobj[i], false);
            }
        }
        isshow = true;
    }
    public void OnClickcloseBtn(GameObject btn)
    {
        if (isshow)
        {
            isshow = false;
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
            // Starting at the clip's end with speed -1 plays the pop animation in reverse.
            scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
            scaleanima["PopWinAnimation"].speed = -1.0f;
            scaleanima.Play();
            Invoke("disable", scaleanima.clip.length);
        }
    }
    public void disable()
    {
        scaleanima.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
        MenuBackController.instance.BackMenuUIstate();
        UnityVersionUtil.SetActiveRecursive(objui, false);
    }
}
