using UnityEngine;

/// <summary>
/// 获得碎片 screen.
/// </summary>
public class GetPieceUI : MonoBehaviour
{
	public void enable(PieceData pd)
	{
	}

	public void disable()
	{
	}
}
