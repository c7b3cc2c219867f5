/*
 * Scrolls the shared material's texture offset down at speed until it reaches -2 times maxoffset,
 * then up at half speed until it reaches 0, and repeats. With the defaults, going down to -0.2
 * takes 4 seconds and coming back takes 8. Because sharedMaterial is used, every renderer using
 * that material scrolls too.
 */
using UnityEngine;

/// <summary>
/// 浪花贴图上下往复滚动
/// </summary>
public class langhua : MonoBehaviour {

    Material material;
    public float speed = 0.05f;
    bool isup = true;
    public float maxoffset = 0.1f;

    void Start()
    {
        material = gameObject.renderer.sharedMaterial;
    }

    void Update()
    {
        if (isup)
        {
            if (material.mainTextureOffset.y > -2f * maxoffset)
            {
                material.mainTextureOffset += new Vector2(0f, -speed * Time.deltaTime);
            }
            else
            {
                isup = false;
            }
        }
        else if (material.mainTextureOffset.y < 0f)
        {
            material.mainTextureOffset += new Vector2(0f, Time.deltaTime * speed * 0.5f);
        }
        else
        {
            isup = true;
        }
    }
}
