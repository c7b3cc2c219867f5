/*
 * Turns a UI object so its forward axis points away from target, and sets its panel depth from the
 * distance between them. Runs in edit mode as well as play mode.
 */
using UnityEngine;


[ExecuteInEditMode]
public class lookcamui : MonoBehaviour
{
    public Transform m_tras;
    public Transform target;
    public UIPanel panel;
    float mag;
    Vector3 dir;


    void Start()
    {
        m_tras = transform;
    }




    void Update()
    {
        if (target != null)
        {
            dir = target.position - m_tras.position;
            mag = dir.magnitude;
            // Rotation is skipped within 0.001 units, where LookRotation would get a near-zero
            // vector.
            if (mag > 0.001f)
            {
                m_tras.rotation = Quaternion.LookRotation(-dir);
            }

            if (panel.depth != panelnum())
            {
                panel.depth = panelnum();
            }
        }
    }


    /// <summary>
    /// Uses mag from the last Update, so nearer targets get higher depth. For example, a distance
    /// of 2.5 gives depth 4 and anything from 4 upward gives 2.
    /// </summary>
    public int panelnum()
    {
        if (mag < 2.1f)
        {
            return 5;
        }
        else if (mag < 3)
        {
            return 4;
        }
        else if (mag < 4)
        {
            return 3;
        }
        else
        {
            return 2;
        }
    }




}
