/*
 * Eases the lens flare's brightness toward 0.7 while the main camera is above height 400, and
 * toward 0 otherwise, a little each frame.
 */
using UnityEngine;

public class SunController : MonoBehaviour
{

    public LensFlare curflare;

    // Update is called once per frame
    void Update()
    {
        if (Camera.mainCamera.transform.position.y > 400)
        {
            curflare.brightness = Mathf.Lerp(curflare.brightness, 0.7f, Time.deltaTime * 2);
        }
        else
        {
            curflare.brightness = Mathf.Lerp(curflare.brightness, 0f, Time.deltaTime * 2);
        }
    }
}
