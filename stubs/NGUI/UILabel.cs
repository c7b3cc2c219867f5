// Stand-in for NGUI's UILabel: a widget showing a text (kept in `text` for the player's `show`).
public class UILabel : UIWidget
{
	public string text = "";
}
