/*
 * Follows a target from behind. Each LateUpdate eases this object's yaw toward the target's yaw
 * and its height toward the target's height plus height. It then places the object distance units
 * behind along that yaw and turns it to face the target.
 */
using UnityEngine;
public class Camshowtime : MonoBehaviour
{
    public Transform target;
    public float distance = 0.0f;
    public float height = 0.0f;
    public float heightDamping = 0.0f;
    public float rotationDamping = 0.0f;
    private float wantedRotationAngle;
    private float wantedHeight;
    private float currentRotationAngle;
    private float currentHeight;
    private Quaternion currentRotation;
    public Transform m_Transform;
    private Vector3 temppos;
    void Awake()
    {
        m_Transform = transform;
    }
    void LateUpdate()
    {
        wantedRotationAngle = target.eulerAngles.y;
        wantedHeight = target.position.y + height;
        currentRotationAngle = m_Transform.eulerAngles.y;
        currentHeight = m_Transform.position.y;
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        temppos = target.position;
        // Subtracting the yawed forward vector puts the point behind the target; with distance 10
        // and yaw 0 it lies 10 units along -Z from the target.
        temppos -= currentRotation * Vector3.forward * distance;
        temppos = new Vector3(temppos.x, currentHeight, temppos.z);
        m_Transform.position = Vector3.Lerp(m_Transform.position, temppos, Time.time);
        m_Transform.LookAt(target);
    }
}
