/*
 * Counts seconds down and reports each value to refreshAction. The state is saved in PlayerPrefs
 * as "ticks_remaining" under a key built from the object and parent names, so a countdown resumes
 * after disable or restart. OnEnable subtracts the whole seconds elapsed since the saved tick and
 * restarts the coroutine if time is left. StartUp begins a fresh coolingTime run. Each tick
 * rewrites the saved value, and "0" is stored on finish.
 */
using UnityEngine;
using System;
using System.Collections;

public class CountDownController : MonoBehaviour {
    [SerializeField]
    private int coolingTime;

    private int currentTime;
    private Action<int> refreshAction;

    void OnEnable() {
        // The saved value is "0" when idle; that case returns before index 1 is read.
        string[] cooldown = PlayerPrefs.GetString(KeyValue(), "0").Split('_');
        long time = long.Parse(cooldown[0]);
        if (time == 0)
        {
            currentTime = 0;

            if (refreshAction != null)
            {
                refreshAction(currentTime);
            }
            return;
        }

        long now = DateTime.Now.Ticks;
        // Example: with 30 s saved and 12 s elapsed, 18 remain; with 40 s elapsed the result is
        // -10, clamped to 0.
        int offset = (int)((now - time) / TimeSpan.TicksPerSecond);
        currentTime = int.Parse(cooldown[1]) - offset;
        currentTime = Math.Max(0, currentTime);
        if (currentTime == 0)
        {
            if (refreshAction != null)
            {
                refreshAction(currentTime);
            }
            return;
        }

        // Started by name, because StopCoroutine with a string only stops coroutines started that
        // way.
        StartCoroutine("ICountDown");
    }

    void OnDisable()
    {
        Stop();
    }

    public void SetRefreshAction(Action<int> callback)
    {
        refreshAction = callback;
    }

    public void StartUp()
    {
        Stop();
        currentTime = coolingTime;
        StartCoroutine("ICountDown");
    }

    IEnumerator ICountDown() {
        // With coolingTime 0, the loop body never runs and nothing is reported.
        while (currentTime != 0)
        {
            // The first decrement happens before any wait, so StartUp with coolingTime 5 reports 4
            // at once.
            currentTime -= 1;
            if (refreshAction != null)
            {
                refreshAction(currentTime);
            }
            if (currentTime <= 0)
            {
                PlayerPrefs.SetString(KeyValue(), "0");
                Stop();
            }
            else
            {
                PlayerPrefs.SetString(KeyValue(), DateTime.Now.Ticks.ToString() + '_' + currentTime.ToString());
            }
            yield return new WaitForSeconds(1f);
        }
    }

    string KeyValue() {
        // A "Timer" object under "Shop" uses "CountDownTimerShop", and a root object uses
        // "CountDownTimer"; objects with the same name and the same parent name share one saved
        // countdown.
        return "CountDown" + this.gameObject.name + (this.transform.parent == null ? string.Empty : this.transform.parent.gameObject.name);
    }

    public void Stop() {
        StopCoroutine("ICountDown");
    }
}
