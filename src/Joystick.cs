/*
 * Drives a virtual joystick that writes stick input to the static joystickAxis, or tilt input to
 * gravityAxis, depending on GlobalInf.PlaneCtrlType. OnBtnPress is subscribed to the press area in
 * Awake. On press it moves the stick centre under the finger, and on release it moves the centre
 * back to defaultCenter and zeroes the outputs. In button mode, Update follows the stored touch,
 * keeps the knob inside the outer circle, and calls setjoystick, which flips Y according to the
 * invert setting and smooths toward the result. The static axes are shared with every reader.
 */
using UnityEngine;
public class Joystick : MonoBehaviour
{
    public AnimationCurve gravityCurve;
    public Vector2 gravityend = Vector2.zero;
    public UIEventListener joyStickAreaBtn;
    public UISprite insideCircle;//内圈
    public UIWidget outsideCircle;//外圈
    public UIWidget allstick;

    public float joyStickLeftBorder;//虚拟摇杆 左
    public float joyStickBottomBorder;//虚拟摇杆 下

    public Vector2 defaultCenter;//默认中心点
    public Vector2 center;//当前中心点 也就是默认的VirtualJoyStick

    public float sqrRadius;//半径的平方 大圈的
    public float radius;//大圈的半径

    public Vector2 dir;// 当前触控位置-中心点的距离向量
    public bool isPressed;
    UICamera.MouseOrTouch currentTouch;
    Vector2 touchLocalPos;

    bool isout;

    float gravityOffsetX = 0.6f;
    float xvalue, yvalue;
    public static Vector2 joystickAxis = Vector2.zero;
    public static Vector2 gravityAxis = Vector2.zero;

    public static Vector2 joystickend = Vector2.zero;

    void Awake()
    {
        // The radius is half the outer width, and sqrRadius is its square, so Update can compare
        // distances without a square root; e.g. width 200 gives 100 and 10000.
        radius = outsideCircle.width / 2;
        sqrRadius = outsideCircle.width * outsideCircle.width / 4;

        joyStickAreaBtn.onPress += OnBtnPress;

        BoxCollider box = gameObject.GetComponent<BoxCollider>();
        // Moving the collider's centre to half its size puts the box's lower-left corner at the
        // object origin; that midpoint also becomes the resting centre.
        box.center = new Vector3(box.size.x / 2, box.size.y / 2, 0);
        defaultCenter = new Vector2(box.size.x / 2, box.size.y / 2);

        allstick.alpha = 0.3f;
    }

    public void OnBtnPress(GameObject obj, bool isPress)
    {
        if (!isPressed && isPress)
        {
            allstick.alpha = 1.0f;
        }


        isPressed = isPress;
        if (isPress)
        {
            currentTouch = UICamera.currentTouch;
            // The screen position is divided by ratioReltoUI to get UI units. dir is taken against
            // the old centre, before SetCenter moves it.
            touchLocalPos = new Vector2(currentTouch.pos.x / GlobalInf.ratioReltoUI, currentTouch.pos.y / GlobalInf.ratioReltoUI);
            dir = touchLocalPos - center;
            SetCenter(touchLocalPos);
        }
        else
        {
            allstick.alpha = 0.3f;
            currentTouch = null;
            SetCenter(defaultCenter);

            joystickAxis = Vector2.zero;
            joystickend = Vector2.zero;
        }
    }

    void Update()
    {
        if (GlobalInf.PlaneCtrlType == PLANECTRLTYPE.BUTTON)
        {
            if (isPressed)
            {
                touchLocalPos = new Vector2(currentTouch.pos.x / GlobalInf.ratioReltoUI, currentTouch.pos.y / GlobalInf.ratioReltoUI);
                dir = touchLocalPos - center;
                // Outside the circle the knob is pinned to the rim and the output is a unit
                // vector. Inside, the output is dir/radius, e.g. radius 100 and dir (50,0) give
                // (0.5,0).
                if (dir.sqrMagnitude > sqrRadius)
                {
                    joystickend = dir.normalized;
                    SetInsideCircle(center + joystickend * radius);
                }
                else
                {
                    SetInsideCircle(touchLocalPos);
                    joystickend = dir / radius;
                }
                setjoystick();
                isout = false;

            }
            else
            {
                // isout makes the release reset run only once, not every frame the stick is idle.
                if (!isout)
                {
                    isout = true;
                    allstick.alpha = 0.3f;
                    currentTouch = null;
                    SetCenter(defaultCenter);

                    joystickAxis = Vector2.zero;
                    joystickend = Vector2.zero;
                }
            }
        }
        else
        {
            // X comes from acceleration.y offset by 0.6 and scaled by 6; Y comes from
            // acceleration.x scaled by 4. Both are shaped by gravityCurve, e.g. acceleration.y =
            // -0.6 evaluates the curve at 0.
            gravityend = new Vector2(gravityCurve.Evaluate((Input.acceleration.y + gravityOffsetX) * 6), gravityCurve.Evaluate(Input.acceleration.x*4));



            // This is a dead zone, so small sideways tilt gives no Y input.
            if (Mathf.Abs(gravityend.y) < 0.1f)
            {
                gravityend.y = 0;
            }


            // The lerp factor is deltaTime*10, so at 60 fps each frame closes about a sixth of the
            // remaining gap.
            gravityAxis = Vector2.Lerp(gravityAxis, gravityend, Time.deltaTime * 10);

        }
    }

    public void setjoystick()
    {
        xvalue = joystickend.x;
        // Update recomputes joystickend every frame before this call, so the flip here is applied
        // only once per frame.
        if (GlobalInf.isinverty)
        {
            yvalue = joystickend.y  ;
        }
        else
        {
            yvalue = -joystickend.y;
        }
        joystickend = new Vector2(xvalue, yvalue);

        joystickAxis = Vector2.Lerp(joystickAxis, joystickend, Time.deltaTime * 10);
    }

    void OnEnable()
    {
        // Clears any press left over from before the object was disabled, and recentres the
        // circles.
        isPressed = false;
        SetCenter(defaultCenter);
    }

    public void SetInsideCircle(Vector2 pos)
    {
        insideCircle.transform.localPosition = pos;
    }
    public void SetOutsideCircle(Vector2 pos)
    {
        outsideCircle.transform.localPosition = pos;
    }
    public void SetCenter(Vector2 pos)
    {
        center = pos;
        outsideCircle.transform.localPosition = center;
        insideCircle.transform.localPosition = center;
    }


}
