// Stand-in for NGUI's UISprite: a widget showing the atlas sprite named by spriteName (the name is what the player's `show` prints).
public class UISprite : UIBasicSprite
{
	public string spriteName = "";
}
