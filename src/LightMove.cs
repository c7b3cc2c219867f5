/*
 * Moves a sprite along its local x from startx toward endx, then hides it and waits a random whole
 * 8 to 19 seconds, since the integer Random.Range excludes 20, before repeating. Start scales both
 * ends from an 800-wide layout by screenRatioWidth/800; e.g. a width of 1600 doubles them.
 */
using UnityEngine;

public class LightMove : MonoBehaviour
{
    public Transform m_transform;
    public UISprite cursprite;

    public float speed;
    public bool isrun;

    float temptime;
    public float intertime;
    public float startx;
    public float endx;
	// Use this for initialization
	void Start () {
        m_transform = this.transform;

        startx *= GlobalInf.screenRatioWidth / 800f;
        endx *= GlobalInf.screenRatioWidth / 800f;
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if(isrun)
        {
            m_transform.Translate(speed * Time.deltaTime, 0, 0, Space.Self);
            // The sweep stops once x is within 1 unit of endx or beyond it.
            if(endx - m_transform.localPosition.x<1)
            {
                isrun = false;
                cursprite.enabled = false;
                temptime = 0;
                intertime = Random.Range(8, 20);
            }
        }
        else
        {
            temptime += Time.deltaTime;
            if(temptime>intertime)
            {
                // Each restart puts the sprite back at startx with y and z at zero.
                m_transform.localPosition = new Vector3(startx, 0, 0);
                cursprite.enabled =true;
                isrun = true;
            }
        }
	}
}
