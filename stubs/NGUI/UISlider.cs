// Stand-in for NGUI's UISlider: a progress bar with a draggable thumb; here it keeps its value 0..1 and shows it as the foreground's fill.
public class UISlider : UIProgressBar
{
}
