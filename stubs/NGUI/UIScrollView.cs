// Stand-in for NGUI's UIScrollView: a scrolled area; isbepress (this game's addition) is true while a touch is held on it or on an object inside it (set by UICamera.Press).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public bool isbepress { get; internal set; }
}
