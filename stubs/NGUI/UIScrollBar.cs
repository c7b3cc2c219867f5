// Stand-in for NGUI's UIScrollBar: a progress bar whose value 0..1 is the scrolled position; its foreground is the thumb, so no fill is set.
public class UIScrollBar : UIProgressBar
{
	protected override void UpdateForeground() { }
}
