/*
 * Places enemy, friendly and task markers on a rotating minimap around the player. findlist_init
 * sorts minimapObj's children into per-type lists by object name. Callers then address a marker by
 * its index in those lists through show_flag, fri_show_flag and show_taskflag. Each call projects
 * the player's and the unit's world X and Z onto the map plane, scales the offset by showDis and
 * maps it into a disc of the radius computed in Start. Update eases showDis with the player's
 * height and turns the map toward the player's heading; playerTra must be set through initinfo or
 * the inspector before Update runs.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 总控制小地图UI的脚本
/// </summary>
public class minimapcontroller : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to wake registers; later ones leave the static field unchanged.
    /// </summary>
    public static minimapcontroller instance;
    public Transform minimapObj;
    public Transform playerTra;
    float playerYangle;
    

    public List<Transform> planeflag;
    public List<Transform> shipflag;
    public List<Transform> building;

    public List<Transform> planeflag_fri;
    public List<Transform> shipflag_fri;
    public List<Transform> building_fri;

    public Transform task_desflag;

    /// <summary>
    /// Map range in world units. It starts at 0 and Update eases it toward 2000 or 3000. While it
    /// is still 0 no distance is below it, so every marker lands on the rim.
    /// </summary>
    public float showDis = 0;
    /// <summary>
    /// Marker distance from the map centre for a unit at or beyond the edge of range.
    /// </summary>
    private float radius = 0f;

    public UISprite sector;

    /// <summary>
    /// Scratch vectors reused by every marker call; their x and y hold world X and Z.
    /// </summary>
    Vector3 playervc3 = new Vector3();
    Vector3 calvc3 = new Vector3();
    Vector3 dir = new Vector3();

    /// <summary>
    /// Parking position for dead or hidden markers: they are moved far outside the visible map
    /// instead of being deactivated.
    /// </summary>
    Vector3 disappearpos = new Vector3(1000.0f,1000.0f,0.0f);

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    /// <summary>
    /// 赋值
    /// </summary>
    public void findlist_init()
    {
        // Lists are cleared first, so calling this again after the children change does not
        // duplicate entries.
        building.Clear();
        shipflag.Clear();
        planeflag.Clear();

        building_fri.Clear();
        shipflag_fri.Clear();
        planeflag_fri.Clear();
        // Only direct children are enumerated, and their order becomes the index order callers
        // pass to the show methods. Names not matched in the switch are ignored.
        foreach (Transform trans in minimapObj)
        {
            switch (trans.name)
            {
                case "building":
                    building.Add(trans);
                    break;
                case "building_fri":
                    building_fri.Add(trans);
                    break;
                case "planeflag":
                    planeflag.Add(trans);
                    break;
                case "planeflag_fri":
                    planeflag_fri.Add(trans);
                    break;
                case "shipflag":
                    shipflag.Add(trans);
                    break;
                case "shipflag_fri":
                    shipflag_fri.Add(trans);
                    break;
                default:
                    break;
            }
        }
    }



    void Start()
    {
        Vector2 tempvc2 = sector.localSize;
        // Keeps markers 3 units inside the sector edge; a sector 200 wide gives a radius of 97.
        radius = tempvc2.x / 2 - 3;

    }


    public void initinfo(Transform tra)
    {
        playerTra = tra;
    }

    void Update()
    {

        playerYangle = playerTra.eulerAngles.y;

        // Eases the map's z rotation toward the player's yaw at 8 times the frame time. LerpAngle
        // takes the short way round, so crossing 0/360 does not spin the map the long way.
        minimapObj.localEulerAngles = new Vector3(0, 0, Mathf.LerpAngle(minimapObj.localEulerAngles.z, playerYangle, Time.deltaTime * 8));

        // Above a height of 1000 the range widens toward 3000; otherwise it shrinks toward 2000.
        // Both ease at 2 times the frame time, so the zoom changes gradually.
        if (playerTra.position.y > 1000)
        {
            showDis = Mathf.Lerp(showDis, 3000, Time.deltaTime * 2);
        }
        else
        {
            showDis = Mathf.Lerp(showDis, 2000, Time.deltaTime * 2);
        }

    }

    /// <summary>
    /// 显示友军指示器及计算
    /// </summary>
    public void fri_show_flag(AI_TYPE type, Vector3 pos, float Yangle, int index, bool isdie = false)
    {
        // Heights are dropped: world X and Z become the map's x and y.
        playervc3 = new Vector3(playerTra.position.x, playerTra.position.z, 0);
        calvc3 = new Vector3(pos.x, pos.z, 0);

        // A dead unit's marker is parked off the map. Building, smallbuild, aibunker, aihgtw and
        // aiboss all share building_fri, so units of those types need distinct indices.
        if (isdie)
        {
            switch (type)
            {
                case AI_TYPE.aiplane:
                    planeflag_fri[index].localPosition = disappearpos;
                    break;
                case AI_TYPE.aiship:
                    shipflag_fri[index].localPosition = disappearpos;
                    break;
                case AI_TYPE.building:
                    building_fri[index].localPosition = disappearpos;
                    break;
                case AI_TYPE.smallbuild:
                    building_fri[index].localPosition = disappearpos;
                    break;
                case AI_TYPE.aibunker:
                    building_fri[index].localPosition = disappearpos;
                    break;
                case AI_TYPE.aihgtw:
                    building_fri[index].localPosition = disappearpos;
                    break;
                case AI_TYPE.aiboss:
                    building_fri[index].localPosition = disappearpos;
                    break;
            }
        }
        else
        {
            // Inside range the offset is divided by showDis, giving a length below 1, so the
            // marker sits proportionally inside the disc. Beyond range the offset is normalized
            // and the marker is pinned to the rim. With showDis 2000 and radius 97, a unit 1000
            // away lands 48.5 from centre, and one 5000 away lands at 97.
            if (Vector3.Distance(playervc3, calvc3) < showDis)
            {
                dir = (calvc3 - playervc3) / showDis;
            }
            else
            {
                dir = (calvc3 - playervc3).normalized ;
            }

            // Only plane and ship markers are rotated: y is flipped by 180 and z takes the unit's
            // Yangle, while building markers keep their rotation. AI_TYPE values not listed leave
            // every marker untouched, and the final position is offset by
            // minimapObj.localPosition.
            switch (type)
            {
                case AI_TYPE.aiplane:
                    //position
                    planeflag_fri[index].localPosition = dir * radius + minimapObj.localPosition;
                    //rotation
                    planeflag_fri[index].localEulerAngles = new Vector3(0, 180, Yangle);
                    break;
                case AI_TYPE.aiship:
                    shipflag_fri[index].localPosition = dir * radius + minimapObj.localPosition;
                    shipflag_fri[index].localEulerAngles = new Vector3(0, 180, Yangle);
                    break;
                case AI_TYPE.building:
                    building_fri[index].localPosition = dir * radius + minimapObj.localPosition;
                    break;
                case AI_TYPE.smallbuild:
                    building_fri[index].localPosition = dir * radius + minimapObj.localPosition;
                    break;
                case AI_TYPE.aibunker:
                    building_fri[index].localPosition = dir * radius + minimapObj.localPosition;
                    break;
                case AI_TYPE.aihgtw:
                    building_fri[index].localPosition = dir * radius + minimapObj.localPosition;
                    break;
                case AI_TYPE.aiboss:
                    building_fri[index].localPosition = dir * radius + minimapObj.localPosition;
                    break;
            }
        }
    }
    /// <summary>
    /// 显示敌军指示器及计算
    /// </summary>
	public void show_flag(AI_TYPE type, Vector3 pos, float Yangle, int index, bool isdie = false)
    {
        //get mainplayer pos
        playervc3 = new Vector3(playerTra.position.x, playerTra.position.z, 0);
        // Enemy markers follow the same projection and parking rules as the friendly ones but
        // write to the enemy lists.
        calvc3 = new Vector3(pos.x, pos.z, 0);


        if (isdie)
        {
            switch (type)
            {
                case AI_TYPE.aiplane:
                    planeflag[index].localPosition = disappearpos;
                    break;
                case AI_TYPE.aiship:
                    shipflag[index].localPosition = disappearpos;
                    break;
                case AI_TYPE.building:
                    building[index].localPosition = disappearpos;
                    break;
                case AI_TYPE.smallbuild:
                    building[index].localPosition = disappearpos;
                    break;
                case AI_TYPE.aibunker:
                    building[index].localPosition = disappearpos;
                    break;
                case AI_TYPE.aihgtw:
                    building[index].localPosition = disappearpos;
                    break;
                case AI_TYPE.aiboss:
                    building[index].localPosition = disappearpos;
                    break;
            }


        }
        else
        {
            //cal dir
            if (Vector3.Distance(playervc3, calvc3) < showDis)
            {
                dir = (calvc3 - playervc3) / showDis;
            }
            else
            {
                dir = (calvc3 - playervc3).normalized ;

            }

            //show dir
            switch (type)
            {
                case AI_TYPE.aiplane:
                    //position
                    planeflag[index].localPosition = dir * radius + minimapObj.localPosition;

                    //rotation
                    planeflag[index].localEulerAngles = new Vector3(0, 180, Yangle);
                    break;
                case AI_TYPE.aiship:
                    shipflag[index].localPosition = dir * radius + minimapObj.localPosition;
                    shipflag[index].localEulerAngles = new Vector3(0, 180, Yangle);
                    break;
                case AI_TYPE.building:
                    building[index].localPosition = dir * radius + minimapObj.localPosition;
                    break;
                case AI_TYPE.smallbuild:
                    building[index].localPosition = dir * radius + minimapObj.localPosition;
                    break;
                case AI_TYPE.aibunker:
                    building[index].localPosition = dir * radius + minimapObj.localPosition;
                    break;
                case AI_TYPE.aihgtw:
                    building[index].localPosition = dir * radius + minimapObj.localPosition;
                    break;
                case AI_TYPE.aiboss:
                    building[index].localPosition = dir * radius + minimapObj.localPosition;
                    break;
            }
        }




    }




    /// <summary>
    /// 显示任务指示器,只有一个
    /// </summary>
    public void show_taskflag(Vector3 pos, bool isshow)
    {
        playervc3 = new Vector3(playerTra.position.x, playerTra.position.z, 0);
        calvc3 = new Vector3(pos.x, pos.z, 0);

        // The single task marker is activated before it is placed. Hiding it both parks it off the
        // map and deactivates it, so the next show reactivates it.
        if (isshow)
        {
            NGUITools.SetActive(task_desflag.gameObject, true);
            //计算位置
            if (Vector3.Distance(playervc3, calvc3) < showDis)
            {
                dir = (calvc3 - playervc3) / showDis;
            }
            else
            {
                dir = (calvc3 - playervc3).normalized;
            }
            //显示位置
            task_desflag.localPosition = dir * radius + minimapObj.localPosition;
        }
        else
        {
            task_desflag.localPosition = disappearpos;
            NGUITools.SetActive(task_desflag.gameObject, false);
        }
    }




    /// <summary>
    /// Clears the static reference whether or not it points at this object.
    /// </summary>
    private void Destroy()
    {
        if (instance != null)
        {
            instance = null;
        }
    }
}
