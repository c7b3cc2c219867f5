using UnityEngine;

/// <summary>
/// Set while the player's plane touches the ground. Sits on the flying transform: the ground's
/// colliders (runways, on the ground layers) are looked for just under it. Touching the sea is a
/// crash.
/// </summary>
public class groundtrigger : MonoBehaviour
{
	public static bool triggered;

	public LayerMask groundmask;
	public float height = 5f;		//机轮到机身的高度
	public float sealevel = 0f;

	RaycastHit hitinfo;

	void Update()
	{
		if (plane_smothfollow.instance.isdied)
		{
			return;
		}
		triggered = Physics.Raycast(transform.position, Vector3.down, out hitinfo, height, groundmask.value);
		if (!triggered && transform.position.y < sealevel)
		{
			plane_smothfollow.instance.crashcollision();
		}
	}
}
