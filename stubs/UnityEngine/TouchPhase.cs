// Stand-in for Unity's TouchPhase: what a finger did this frame.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}
}
