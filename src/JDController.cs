/*
 * Applies the stored local position and Euler angles, in degrees, to this transform when setpos is
 * called.
 */
using UnityEngine;
/// <summary>
/// 设置本地位置和旋转的脚本
/// </summary>
public class JDController : MonoBehaviour {
	public Vector3 pos;
	public Vector3 rot = Vector3.zero;
	public void  setpos () {
	transform.localPosition = pos;
	transform.localRotation = Quaternion.Euler(rot);
	}
}
