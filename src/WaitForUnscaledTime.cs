/*
 * Coroutine yield object that keeps waiting until more than the given seconds of unscaled time
 * have passed. Because it uses unscaled time, it still finishes while Time.timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaitForUnscaledTime : System.Collections.IEnumerator
{
    float timeToWait;
    float timer;

    public WaitForUnscaledTime(float time)
    {
        timeToWait = time;
    }

    public object Current
    {
        get { return null; }
    }
		 
    public bool MoveNext()
    {
        if(timer <= timeToWait)
        {
            timer+= Time.unscaledDeltaTime;
            return true;
        }
        return false; 
    }

    /// <summary>
    /// Reset does nothing and timer is never cleared, so an instance cannot be reused once it has
    /// finished.
    /// </summary>
    public void Reset() { }
}
