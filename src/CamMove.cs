/*
 * Drives a camera rig around a plane. During play, LateUpdate eases this object's local rotation
 * toward pitch and yaw taken from joystick or tilt input. When diedmove is called, the child
 * camera flies up and to one side of the wreck, tracks it, and then slides sideways. Update runs
 * this crash path only after diedmove sets diedflag, and LateUpdate stops steering once isdied is
 * set. reset clears both flags and returns the camera to the local position saved in Start.
 */
using UnityEngine;
using System.Collections;
public class CamMove : MonoBehaviour
{
    /// <summary>
    /// 飞机模型
    /// </summary>
    public Transform body;

    //是否撞机了
    public bool isdied ;

    public float angleX;
    public float angleY;
    private Transform m_transform;
    public float rotate_xdiss;
    private float angle_curx;

    private float target_curx;
    private float target_cury;
    private float angle_cury;


    public Transform camtra;
    private Vector3 cam_startpos;

    private bool diedflag = false;
    private Vector3 sidedir;
    private Vector3 dircam;

    private Vector3 startpos;


    private float movetime = 0.0f;
    private float rotatespeed;

    public void diedmove()
    {
        if (!isdied)
        {
            isdied = true;
            // The plane's right axis picks the side. If it points upward, the flattened opposite
            // direction is used and the later slide runs at -20; otherwise the flattened right
            // axis is used with +20.
            sidedir = body.right;
            if (sidedir.y > 0)
            {
                sidedir.y = 0;
                sidedir = -sidedir.normalized;
                rotatespeed = -20;
            }
            else
            {
                sidedir.y = 0;
                sidedir = sidedir.normalized;
                rotatespeed = 20;
            }
            UIController.instance.disPlayeraim();
            plane_smothfollow.instance.set_speedpos();

            startpos = camtra.position;
            movetime = 0;
            // Offset from the camera's current position to a point 30 units above the plane and 50
            // units toward the chosen side; Update covers it over time.
            dircam = body.position + Vector3.up * 30f + sidedir * 50f - camtra.position;
            // The look target starts at the rig's parent and is eased toward the plane each frame,
            // so the camera turns smoothly instead of snapping.
            lookpos = camtra.parent.position;

            diedflag = true;
        }
    }

    // Use this for initialization
    void Start()
    {
        m_transform = transform;
        cam_startpos = camtra.localPosition;
    }
    private Vector3 lookpos;
    // Update is called once per frame
    private void Update()
    {
        if (diedflag)
        {
            movetime += Time.deltaTime;

            lookpos = Vector3.Lerp(lookpos, body.position, Time.deltaTime * 8f);
            camtra.LookAt(lookpos);

            // For the first 1.4 s the camera moves linearly along dircam, reaching 1.4/1.5, about
            // 93% of it. From then until 4 s it strafes at rotatespeed units per second on its own
            // X axis. After 4 s it stays put but keeps looking at the plane.
            if (movetime <= 1.4f)
            {
                camtra.position = startpos + movetime / 1.5f * dircam;
            }
            else if (movetime <= 4.0f)
            {
                camtra.Translate(rotatespeed * Time.deltaTime, 0, 0, Space.Self);
            }
        }
    }
    //修改摄像机的相对位置
    void LateUpdate()
    {
        // Steering stops once the ground trigger fires, the plane has crashed or the game is over,
        // leaving the last rotation in place.
        if (!groundtrigger.triggered
            && !isdied
            && !GlobalInf.gameover
            )
        {
            if (GlobalInf.PlaneCtrlType == PLANECTRLTYPE.BUTTON)
            {
                // Button mode maps stick Y to pitch and stick X to yaw. Tilt mode maps gravity X
                // to pitch and gravity Y to yaw. Each is negated and scaled by angleX or angleY.
                target_curx = -Joystick.joystickAxis.y * angleX;
                target_cury = -Joystick.joystickAxis.x * angleY;
            }
            else
            {
                target_curx = -Joystick.gravityAxis.x * angleX;
                target_cury = -Joystick.gravityAxis.y * angleY;
            }
            angle_curx = m_transform.localEulerAngles.x;
            angle_cury = m_transform.localEulerAngles.y;

            // LerpAngle takes the short way across the 0/360 wrap, so easing from 350 toward -5
            // moves in small steps instead of swinging around.
            angle_curx = Mathf.LerpAngle(angle_curx, target_curx, Time.deltaTime * rotate_xdiss);
            angle_cury = Mathf.LerpAngle(angle_cury, target_cury, Time.deltaTime * rotate_xdiss);
            m_transform.localRotation = Quaternion.Euler(angle_curx, angle_cury, 0);
        }
    }

    IEnumerator dieanima()
    {
        float t = 0;
        while (t < 1.5f)
        {
            if (isdied)
            {
                movetime += Time.deltaTime;
                lookpos = Vector3.Lerp(lookpos, body.position, Time.deltaTime * 5f);
                camtra.LookAt(lookpos);


                if (movetime > 1.5f)
                {
                    movetime = 1.5f;
                }

                camtra.position = startpos + movetime / 1.5f * dircam;
            }

            yield return 0;
            t += Time.deltaTime;
        }
        t = 0;
        while (t < 2f)
        {
            if (isdied)
            {
                camtra.LookAt(lookpos);


                camtra.Translate(rotatespeed * Time.deltaTime, 0, 0, Space.Self);
            }

            yield return 0;
            t += Time.deltaTime;
        }
    }
    /// <summary>
    /// Must run before diedmove can act again, since diedmove does nothing while isdied is true.
    /// </summary>
    public void reset()
    {
        isdied = false;
        diedflag = false;
        camtra.localPosition = cam_startpos;
        camtra.LookAt(m_transform);
        UIController.instance.appearPlayeraim();
    }

}
