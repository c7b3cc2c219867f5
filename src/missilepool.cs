/*
 * Pools the homing missiles fired from the player's plane. enablelist holds missiles in use and
 * disablelist holds idle ones. A missile taken out moves to the end of enablelist, and
 * RecycleMissile moves it back to disablelist and deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 追踪弹池，用来控制挂载在玩家飞机上的追踪弹
/// </summary>
public class missilepool : MonoBehaviour
{
    public static missilepool instance;

    public List<missilemove> enablelist;
    public List<missilemove> disablelist;
    missilemove tempmissile;

    public missilemove originalmissile;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

    }

    /// <summary>
    /// 提取子弹出来
    /// </summary>
    public missilemove GetMissile()
    {
        //先从未生成的列表获得
        if (disablelist.Count > 0)
        {
            // Idle missiles are reused oldest first.
            tempmissile = disablelist[0];
            disablelist.RemoveAt(0);
            enablelist.Add(tempmissile);
            return tempmissile;
        }
        else
        {
            //限制数目，超过数目的情况下从已生成的列表获取
            if (GlobalInf.CurrentQuality < GlobalInf.AppQuality.UltraQuality)
            {
                // Below UltraQuality the pool never grows. The oldest missile in use is taken and
                // moved to the back, so it is reassigned even while still in flight. This requires
                // enablelist to be non-empty.
                tempmissile = enablelist[0];
                enablelist.RemoveAt(0);
                enablelist.Add(tempmissile);
                return tempmissile;
            }
            else
            {
                // At UltraQuality a new copy of originalmissile is created and parented to the
                // pool.
                tempmissile = (Instantiate(originalmissile.gameObject) as GameObject).GetComponent<missilemove>();
                enablelist.Add(tempmissile);
                tempmissile.transform.parent = transform;
                return tempmissile;
            }
        }
    }

    /// <summary>
    /// 提取子弹出来（多发）
    /// </summary>
    public missilemove GetMissileduo()
    {
        // Same selection order as GetMissile.
        if (disablelist.Count > 0)
        {
            tempmissile = disablelist[0];
            disablelist.RemoveAt(0);
            enablelist.Add(tempmissile);
            return tempmissile;
        }
        else
        {
            if (GlobalInf.CurrentQuality < GlobalInf.AppQuality.UltraQuality)
            {
                tempmissile = enablelist[0];
                enablelist.RemoveAt(0);
                enablelist.Add(tempmissile);
                return tempmissile;
            }
            else
            {
                tempmissile = (Instantiate(originalmissile.gameObject) as GameObject).GetComponent<missilemove>();
                enablelist.Add(tempmissile);
                tempmissile.transform.parent = transform;
                return tempmissile;
            }
        }
    }

    /// <summary>
    /// 子弹回收操作
    /// </summary>
    public void RecycleMissile(missilemove b)
    {
        // b must be in enablelist; otherwise IndexOf returns -1 and RemoveAt throws.
        enablelist.RemoveAt(enablelist.IndexOf(b));
        UnityVersionUtil.SetActiveRecursive(b.gameObject, false);
        disablelist.Add(b);
    }

    void OnDestroy()
    {
        if (instance != null)
        {
            instance = null;
        }
    }



}
