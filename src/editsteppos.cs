using UnityEngine;

/// <summary>
/// Editor tool: writes one step's positions from its child markers when isrunflag is set.
/// </summary>
[ExecuteInEditMode]
public class editsteppos : MonoBehaviour
{
	public bool isrunflag = false;
}
