/*
 * Orbits a camera pivot by touch drag after an intro animation, with coasting after the finger
 * lifts and a clamped pitch. While locked, Update slowly spins postra and eases the pitch back to
 * zero. startfun plays the "showplane" clip forward and schedules startset for the clip's end,
 * which reads the current angles and unlocks. ResetRotate locks again, stores the current angles
 * as the ease start and plays the clip backwards. rotationX is yaw about Vector3.up and rotationY
 * is pitch about Vector3.left.
 */
using UnityEngine;
public class JikuCamera : MonoBehaviour
{
    public Transform m_trans;
    private float sensitivityX = 0.5f;
    private float sensitivityY = 0.5f;

    public float speedx;
    public float speedy;
    public float rotationX;
    public float rotationY;
    float preRotationX;
    float preRotationY;
    public float lerpRotationX;
    public float lerpRotationY;
    public bool flag;

    public bool lockCamera;
    public float lerpPercent;

    public Animation startanima;
    public Transform postra;
    void Awake()
    {
        lockCamera = true;
    }

    public void startfun()
    {
        startanima["showplane"].time = 0;
        startanima["showplane"].speed = 1;
        startanima.Play();
        Invoke("startset", startanima.clip.length);
    }
    public void startset()
    {
        lockCamera = false;
        rotationX = m_trans.localEulerAngles.y;
        rotationY = m_trans.localEulerAngles.x;

        // localEulerAngles.x is reported in 0..360, so a pitch above 180 is folded down, e.g. 350
        // becomes 10.
        if (rotationY>180)
        {
            rotationY = 360 - rotationY;
        }
    }
    void Update()
    {
        if (lockCamera)
        {
            postra.Rotate(0, -5 * Time.deltaTime, 0, Space.World);
            // lerpPercent grows by 1.5 per second, so the pitch returns from lerpRotationY to 0 in
            // about 0.67 s; once it reaches 1 the rotation is no longer rewritten.
            if (lerpPercent < 1)
            {
                rotationY = Mathf.Lerp(lerpRotationY, 0, lerpPercent);
                lerpPercent += Time.deltaTime * 1.5f;
                if (lerpPercent >= 1)
                    lerpPercent = 1;
                m_trans.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
                m_trans.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);

            }

        }
        else
        {
            // Keeps yaw inside (-360, 360) so repeated drags do not let it grow without bound.
            rotationX %= 360;
            if (Input.touchCount > 0)
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    preRotationX = rotationX;
                    preRotationY = rotationY;
                    // A frame delta of 100 pixels or more is ignored, and the speed recorded for
                    // that frame is then 0.
                    if (Input.GetTouch(0).deltaPosition.magnitude < 100)
                    {
                        rotationX += Input.GetTouch(0).deltaPosition.x * sensitivityX;
                        rotationY += Input.GetTouch(0).deltaPosition.y * sensitivityY;
                    }
                    
                    // The per-frame change becomes the coasting velocity used after the touch
                    // ends.
                    speedx = rotationX - preRotationX;
                    speedy = rotationY - preRotationY;
                    flag = false;
                }
            if (Input.touchCount > 0)
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    flag = true;
                }

            // While coasting, each frame removes 1/20 of the speed, e.g. 4 becomes 3.8 and then
            // 3.61. The decay is per frame, so it depends on frame rate.
            if (flag == true)
            {
                rotationX += speedx;
                rotationY += speedy;

                speedx -= speedx / 20f;
                speedy -= speedy / 20f;
            }
            doRotate();
        }
    }
    void doRotate()
    {
        // Pitch is clamped to [-30, 10] before it is applied.
        if (rotationY < -30)
        {
            rotationY = -30;
        }
        else if (rotationY > 10)
        {
            rotationY = 10;
        }

        m_trans.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
        m_trans.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);
    }
    public void ResetRotate()
    {
        lockCamera = true;
        lerpRotationX = rotationX;
        lerpRotationY = rotationY;
        lerpPercent = 0;
        // Zeroing the speeds stops any leftover coasting from continuing when the camera is
        // unlocked again.
        speedx = 0;
        speedy = 0;

        endanima();
    }

    public void endanima()
    {
        // Starting at the clip end with speed -1 plays the animation in reverse back to its first
        // frame.
        startanima["showplane"].time = startanima.clip.length;
        startanima["showplane"].speed = -1;
        startanima.Play();
    }
}
