/*
 * On odd frames, gives the flash a random z rotation between 10 and 90 degrees and a random scale
 * between 0.5 and 1.2, so its look changes every other frame.
 */
using UnityEngine;

/// <summary>
/// 玩家飞机子弹，追踪弹的枪口火焰效果控制
/// </summary>
public class muzzleflash : MonoBehaviour
{

    private Transform m_transform;

    void Start()
    {
        m_transform = transform;
    }


    void Update()
    {
        if (Time.frameCount % 2 != 0)
        {
            m_transform.localEulerAngles = Vector3.forward * UnityEngine.Random.Range(10f, 90f);
            m_transform.localScale = Vector3.one * UnityEngine.Random.Range(0.5f, 1.2f);
        }
    }
}
