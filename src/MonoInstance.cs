/*
 * Registers the first woken object of each subclass T in a static field, logs a warning for later
 * copies without registering them, and clears the field when the registered object is destroyed.
 */
using UnityEngine;

//Awake时设置instance值的基类
public class MonoInstance<T> : MonoBehaviour where T : MonoInstance<T> {
	
	public static T instance;
	
	public void Awake() {
        if (instance!=null&&instance != this)
        {
            Debug.LogWarning(instance.name+" instance should be singleton!");
        }
        else
        {
            instance = this as T;
        }
    }

    public void OnDestroy()
    {
        // Clears instance only when the kept object is destroyed.
        if (instance == this)
        {
            instance = null;
        }
    }
}
