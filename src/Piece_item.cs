/*
 * Displays one piece slot. enable stores the PieceData, picks the icon sprite from its id, shows a
 * count and sets a frame sprite by id parity. A click plays the button sound and opens the piece
 * panel on whichever controller matches MidLoading.loadlevel.
 */
using UnityEngine;
public class Piece_item : MonoBehaviour {
    public UIEventListener itembtn;
    public PieceData curpiecedata;
    public UISprite pieceflag;
    public UILabel piecenumlabel;
    public UISprite piecekuang;

    public void enable(PieceData pd,int num=1)
    {
        curpiecedata = pd;
        pieceflag.spriteName = "GY_SP_" + pd.id;
        if (piecenumlabel != null)
            piecenumlabel.text = "" + num;
        if (piecekuang==null)
        {
            // Falls back to a UISprite on this object when no frame is assigned; if there is none,
            // the frame step is skipped.
            piecekuang = this.gameObject.GetComponent<UISprite>();
        }
        if (piecekuang!=null)
        {
            // Even ids get one frame sprite and odd ids the other, so id 4 and id 7 differ.
            if(pd.id%2==0)
            {
                piecekuang.spriteName = "JS_jiangLi_Z";
            }
                
            else
            {
                    
                 piecekuang.spriteName = "JS_jiangLi_S";
            }
               

        }
          

        
     }
	void Start () {
        itembtn.onClick = OnClickitembtn;
	}
    public void OnClickitembtn(GameObject btn)
    {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
        // Value 3 routes to the in-game controller and 1 to the menu; any other value only plays
        // the sound.
        if (MidLoading.loadlevel == 3)
        {
            GameUIController.instance.enable_pieceui(curpiecedata);
        }
        else if (MidLoading.loadlevel == 1)
        {
            MenuUIController.instance.enable_pieceui(curpiecedata);
        }
    }

}
