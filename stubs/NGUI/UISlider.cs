// Stand-in for NGUI's UISlider: a progress bar the player can set (value 0..1, shown as the foreground's fill).
public class UISlider : UIProgressBar
{
}
