/*
 * Flies the object forward at speed while steering it toward targetpoint, which follows the mouse
 * or the screen centre. Aim positions are reported to uiNEWcon each frame, and the normalized
 * mouse offset is published in the static joydir for other scripts.
 */
using UnityEngine;

/// <summary>
/// 操作脚本
/// </summary>
public class newcontroller : MonoBehaviour
{
    public Transform m_transform;
    public Transform targetpoint;
    public Transform body;
    public Transform cam;


    public float speed;
    Camera maincam;
    Vector3 targetscreenpos;
    Vector3 curpos;

    public AnimationCurve bodycurve;

    public Vector3 dir;

    public static Vector3 joydir;//鼠标位置信息提供


    Vector3 ScreenCenter;//屏幕中心位置


    void Start()
    {
        m_transform = transform;
        maincam = Camera.mainCamera;
        ScreenCenter = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0);


    }


    void Update()
    {

        // The aim marker is the point 70 units ahead, projected to the screen before this frame's
        // move.
        uiNEWcon.instance.setposAim(maincam.WorldToScreenPoint(m_transform.position + m_transform.forward * 70), true);

        m_transform.Translate(0, 0, speed * Time.deltaTime);

        // Pointing forward at targetpoint makes the flight follow wherever targetpoint is eased to
        // below.
        m_transform.forward = targetpoint.position - m_transform.position;

        //鼠标进行控制，在一定大小的范围内
        if (Vector3.Distance(Input.mousePosition, ScreenCenter) < Screen.height * 0.5f)
        {
            // The mouse steers only inside a circle of half the screen height around the centre;
            // on a 1920 by 1080 screen that means within 540 pixels.
            uiNEWcon.instance.setmouseaim(Input.mousePosition, true);


            targetscreenpos = maincam.WorldToScreenPoint(m_transform.position + m_transform.forward * 70);
            // The mouse is unprojected at the screen depth of the 70-unit aim point, and
            // targetpoint eases toward it at 10 times the frame time.
            curpos = maincam.ScreenToWorldPoint(
                new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetscreenpos.z));
            targetpoint.position = Vector3.Lerp(targetpoint.position, curpos, 10 * Time.deltaTime);

            //mouse dir
            joydir = (Input.mousePosition - ScreenCenter).normalized;
        }
        else
        {
            // Outside the circle the aim returns to the screen centre and joydir becomes zero, so
            // rotation driven by it stops.
            uiNEWcon.instance.setmouseaim(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0), true);

            //set dir
            targetscreenpos = maincam.WorldToScreenPoint(m_transform.position + m_transform.forward * 70);
            curpos = maincam.ScreenToWorldPoint(
                new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, targetscreenpos.z));
            targetpoint.position = Vector3.Lerp(targetpoint.position, curpos, 10 * Time.deltaTime);
            //mouse dir
            joydir = Vector3.zero;
        }

    }
}
