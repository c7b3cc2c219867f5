/*
 * Turns this object about the world Y axis with single-finger horizontal drags. The accumulated
 * angle is clamped between xMinLimit and xMaxLimit, and the rotation is eased toward it. Dragging
 * works only while istrue is set. Setting isfirst makes the next Update zero the rotation and then
 * enable dragging.
 */
using UnityEngine;
public class CameraTouchOrbit : MonoBehaviour
{
    public static CameraTouchOrbit instance;
    public float xMinLimit;
    public float xMaxLimit;
    private float ratio = 0.5f;

    private float x = 0.0f;
    private float y = 0.0f;
    private Vector2 touchDeltaPosition;
    public bool istrue = false;
    public bool isfirst = false;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }


    // Use this for initialization
    void Start()
    {
        reset();
    }
    void Update()
    {
        if (isfirst)
        {
            reset();
            istrue = true;
            isfirst = false;
        }
    }
    void LateUpdate()
    {
        if (istrue && Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                x += touchDeltaPosition.x * ratio;
                y -= touchDeltaPosition.y * ratio;
                x = ClampAngle(x, xMinLimit, xMaxLimit);
                // x is negated, so a 20-pixel drag to the right adds 10 to x and turns the object
                // toward -10 degrees.
                Quaternion rotation = Quaternion.Euler(0, -x, 0);
                transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * 3);
            }
        }
    }
    /// <summary>
    /// Unwraps at most one turn, so 370 becomes 10 and -370 becomes -10, and then clamps the result
    /// to the limits.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }

    public void reset()
    {
        transform.rotation = Quaternion.Euler(0, 0, 0);
        // x is read back from the zeroed rotation, so the drag angle restarts at 0.
        x = transform.eulerAngles.y;
        y = transform.eulerAngles.x;

    }
}
