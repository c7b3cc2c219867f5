using UnityEngine;

/// <summary>
/// A start point: world position and Euler angles.
/// </summary>
[System.Serializable]
public class PosRot
{
	public Vector3 pos;
	public Vector3 rot;
}
