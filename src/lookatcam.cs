/*
 * Turns the object every frame to face the main camera cached in Start.
 */
using UnityEngine;

public class lookatcam : MonoBehaviour {

    Transform m_trans;
    Transform cam;

    void Start()
    {
        cam = Camera.mainCamera.transform;
        m_trans = transform;
    }



    void Update()
    {
        m_trans.LookAt(cam);
    }

}
