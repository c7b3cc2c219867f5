/*
 * Turns this object to face the target transform in LateUpdate, after other objects have moved
 * that frame.
 */
using UnityEngine;
public class CarCamera : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float height, heightDamping;
    public float rotationDamping;
    private float wantedRotationAngle;
    private float wantedHeight;
    private float currentRotationAngle;
    private float currentHeight;
    private Quaternion currentRotation;
    private Transform m_Transform;
    private Vector3 temppos;
    void Awake()
    {
        m_Transform = transform;
    }
    void LateUpdate()
    {
        m_Transform.LookAt(target);
    }
}
