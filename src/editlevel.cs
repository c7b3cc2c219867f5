using UnityEngine;

/// <summary>
/// Editor tool: writes one level from its child markers when isrunflag is set.
/// </summary>
[ExecuteInEditMode]
public class editlevel : MonoBehaviour
{
	public bool isrunflag = false;
}
