/*
 * Shows or hides its own game object as a UI panel. enable caches the object on first use,
 * activates it and calls the empty init_ui_info; disable uses that cached object.
 */
using UnityEngine;

public class model : MonoBehaviour {

    GameObject uiobj;

	void Start () {
	
	}


    /// <summary>
    /// 初始化UI上的信息
    /// </summary>
    public void init_ui_info()
    { 
    
    }


    void Update() { 
    
    }





    public void enable()
    {
        if (uiobj == null)
        {
            uiobj = this.gameObject;
        }
        NGUITools.SetActive(uiobj, true);
        init_ui_info();
    }


    public void disable()
    {
        NGUITools.SetActive(uiobj, false);
    }

}
