/*
 * Holds the player's saved progress in memory and keeps it in step with Unity's PlayerPrefs:
 * currency, energy, experience rank, level stars and unlocks, boxes, pieces, daily tasks,
 * achievements, plane and weapon unlocks and sale state. Awake publishes the first instance
 * through the static field and allocates every array, so the read methods can only fill them after
 * Awake has run. Each readX method loads one group of keys, and most of them use a private flag so
 * the group loads once per object. The save, set, add and Dec methods change a field and write its
 * key at once, and many also refresh MenuUIController or call Platform. Losing focus or quitting
 * schedules Platform notifications that depend on how much energy is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MenuPlayerprefs : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by the first instance only; OnDestroy clears it when that instance goes away.
    /// </summary>
    public static MenuPlayerprefs instance = null;
    /// <summary>
    /// Plane index stored under "startplane"; it reads as 0 when the key was never written.
    /// </summary>
    [HideInInspector]
    public int StartPlane;

    [HideInInspector]
    public int allmoney;                            //总金钱
    [HideInInspector]
    public int alldiamond;                          //总钻石
    [HideInInspector]
    public int allenergy;                           //能量
    [HideInInspector]
    public int allexp;                              //玩家经验
    [HideInInspector]
    public int maxenergy;                           //最大能量
    [HideInInspector]
    public string EnergyStartTime;               //能量开始恢复的时间
    [HideInInspector]
    public int energylimittimes;                    //能量上限增加的次数
    [HideInInspector]
    public int curgamelevel;                        //当前已经玩的最高关卡
    [HideInInspector]
    public int nextlevel;                   //当前应该玩的关卡，可能比最高关卡小
    /// <summary>
    /// One packed int per big level: the millions place is added once as a flag (see readAllLevel
    /// and Setlevelunlock), and the lower decimal digits are summed as stars by callevel_star.
    /// </summary>
    public int[] biglevelinfo;                      //每个大关卡信息
    /// <summary>
    /// Sized 8 × 6 in Awake, one slot per small level across the 8 big levels.
    /// </summary>
    public int[] levelstar;                        //关卡星星数
    public int[] levelboxinfo;                        //关卡宝箱数记录
    /// <summary>
    /// Filled by readChallenge from the "challengetime"/"challengenum" keys for indexes 0 to 3.
    /// </summary>
    public DateSave_Challenge[] DS_Challenge;    //关卡更新宝物信息记录,0：防卫者，1：突击者，2：守门员3：涡轮

    public DataSave_Plane[] DS_Plane;             //飞机存储信息

    /// <summary>
    /// In every weapon array, islock 0 means unlocked (see getmultipleisunlock and the unlock
    /// methods), and curlv is saved next to it under the "...curlv" key.
    /// </summary>
    public weaponlock[] armourlock;       //装甲信息
    public weaponlock[] gunlock;       //机炮信息
    public weaponlock[] longlock;       //长炮信息
    public weaponlock[] multiplelock;     //多联装信息
    public weaponlock[] misslock;       //导弹信息

    public int[] piecenum;                     //碎片数量
    public int[] ds_star_achi;                 //星星成就数
    public int[] ds_item_achi;                 //武器成就数
    /// <summary>
    /// Index 0 is not a task: readdaytask_zero overwrites it with the number of finished tasks 1 to
    /// 6. A value of -1 counts as finished, and savedailytask and adddailytask leave it unchanged.
    /// </summary>
    public int[] daytask_item;                 //每日任务数
    [HideInInspector]
    public int haveboxnum;                                  //拥有宝箱数量
    [HideInInspector]
    public int allopenboxnum;                               //打开宝箱总计数量
    /// <summary>
    /// Per-slot 0/1 markers; savepieceflag only ever sets a slot to 1.
    /// </summary>
    public int[] pieceflag;                                 //碎片掉落记录标志
    /// <summary>
    /// Static, so the count is shared across instances; readBaseData resets it once per calendar
    /// day and SaveAdTimes increments it.
    /// </summary>
    public static int DiamondAdTimes;

    [HideInInspector]
    public int firstshowgame;
    public int[] challengehint;
    public int[] planehint;
    [HideInInspector]
    public int menufirst;
    [HideInInspector]
    public int bonusisfirst;
    [HideInInspector]
    public int saleid = 0;
    [HideInInspector]
    public int popsaleflag = 0;//打包时弹出打折界面准备：1；第一次弹出：2，第二次以后弹出：0
    [HideInInspector]
    public string SaleStartTime;

    /// <summary>
    /// Once-only guards for the read methods. They are never cleared, so a second call on the same
    /// object keeps the in-memory values and does not reload them, even after DelAll.
    /// </summary>
    private bool basedataflag = false;
    private bool chahintflag = false;
    private bool boxflag = false;
    private bool dailyflag = false;
    private bool achiflag = false;
    private bool storeflag = false;
    private bool challengeflag = false;
    private bool alllevelflag = false;

    /// <summary>
    /// Set when focus is lost, so cancleAllNotification runs only when focus comes back after a
    /// real loss and not on the first focus gain.
    /// </summary>
    private bool islostfocus = false;

    /// <summary>
    /// Experience cost of each of the 18 rank steps, spent in order by GetExp and SetExp.
    /// </summary>
    int[] playerExp =

    {  
        160,307,1010,1502,1983,3866,
       4892,5882,6837,10549,15364,13926,15291,16573,
       22399,19154,20167,21095
   };
    /// <summary>
    /// 19 names, one more than there are cost steps, so index 18 is the top rank reached after all
    /// 18 steps.
    /// </summary>
    string[] rankname =

   {
     "Airman Basic","Airman","Airman First Class","Senior Airman","Staff Sergeant","Technical Sergeant","Master Sergeant",
     "Chief Master Sergeant","Second Lieutenant","First Lieutenant","Captain","Major","Lieutenant Colonel",
     "Colonel","Brigadier General","Major General","Lieutenant General","General","General of the Air Force"
     };

    /// <summary>
    /// Targets for daytask_item indexes 1 to 6; slot 0 of this array is not compared. The last
    /// target, 600, is compared with saved seconds plus this session's Time.time.
    /// </summary>
    public int[] finishNum = new int[] { 6, 3, 2, 3, 1, 20, 10 * 60 };//每日任务完成量

    /// <summary>
    /// Follows DiamondAdTimes: it becomes false once six or more ads are counted, in readBaseData
    /// and in SaveAdTimes.
    /// </summary>
    public static bool IsDiamondADReward=true;
    /// <summary>
    /// The arrays are allocated here even on a second instance, but only the first one becomes
    /// instance.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Allocation wipes earlier values, so any readX call must come after Awake or its data is
        // lost.
        biglevelinfo = new int[8];      //一个大关卡里面对应6个小关卡，共计8个大关卡
        levelstar = new int[8 * 6];
        levelboxinfo = new int[16];

        DS_Challenge = new DateSave_Challenge[4];     //关卡更新宝物信息记录,0：防卫者，1：突击者，2：守门员3：涡轮

        DS_Plane = new DataSave_Plane[10];            //飞机存储信息

        armourlock = new weaponlock[8];      //装甲信息
        gunlock = new weaponlock[10];      //机炮信息
        longlock = new weaponlock[8];      //长炮信息
        multiplelock = new weaponlock[8];      //多联装信息
        misslock = new weaponlock[2];      //导弹信息

        piecenum = new int[10];                    //碎片数量
        ds_star_achi = new int[18];                  //星星成就数
        ds_item_achi = new int[18];               //武器成就数
        daytask_item = new int[7];                 //每日任务数
        pieceflag = new int[10];                   //碎片掉落记录标志  

        challengehint = new int[12];
        planehint = new int[10];
 
    }


    //读取开始界面选择的飞机
    public void readstartplane()
    {
        // GetInt with no default yields 0 when the key is missing, which selects plane 0.
        StartPlane = PlayerPrefs.GetInt("startplane");
    }

    //保存开始选择的飞机
    public void savestartplane(int startnum)
    {
        // Writes only on change, so saving the same plane again costs no PlayerPrefs write.
        if (StartPlane != startnum)
        {
            StartPlane = startnum;
            PlayerPrefs.SetInt("startplane", startnum);
        }
    }

    //从缓存数据里面读取玩家信息
    public void readBaseData()
    {
        // The flag is set before the reads, so even a partial load is never repeated.
        if (basedataflag == false)
        {
            basedataflag = true;
            // Defaults for a fresh install: 200 coins, 20 diamonds, 30 energy with a maximum of
            // 30, and the guide flags menufirst and bonusfirst set to 1.
            allmoney = PlayerPrefs.GetInt("coin", 200);
            alldiamond = PlayerPrefs.GetInt("diamond", 20);
            allenergy = PlayerPrefs.GetInt("energy", 30);
            allexp = PlayerPrefs.GetInt("exp");
            maxenergy = PlayerPrefs.GetInt("maxenergy", 30);
            EnergyStartTime = PlayerPrefs.GetString("energystarttime", "1");
            energylimittimes = PlayerPrefs.GetInt("energylimittimes");
            firstshowgame = PlayerPrefs.GetInt("firstshowgame");
            menufirst = PlayerPrefs.GetInt("menufirst", 1);
            bonusisfirst = PlayerPrefs.GetInt("bonusfirst", 1);
            saleid = PlayerPrefs.GetInt("saleid", 0);
            SaleStartTime = PlayerPrefs.GetString("salestarttime", "1");
            popsaleflag = PlayerPrefs.GetInt("popsaleflag", 0);
            curgamelevel = PlayerPrefs.GetInt("curlevel");
            // The date string becomes part of a key, so each calendar day gets its own "AdTimes"
            // marker.
            String mydate = DateTime.Now.ToShortDateString();
          
            // No marker for today means this is the first load of the day: the saved ad count goes
            // back to 0 and today's marker is written. A second load on the same day takes the
            // else branch and keeps the count.
            if (PlayerPrefs.GetInt("AdTimes" + mydate, 0) == 0)
            {
                PlayerPrefs.SetInt("DiamondAdTimes", 0);
                DiamondAdTimes = 0;
                PlayerPrefs.SetInt("AdTimes" + mydate, 1);
            }
            else
            {
                DiamondAdTimes = PlayerPrefs.GetInt("DiamondAdTimes", 0);            
            }

            // Six ads is the daily cap. For example, a count of 5 leaves the reward on, and the
            // sixth SaveAdTimes call turns it off.
            if (DiamondAdTimes >= 6)
            {
                IsDiamondADReward = false;
            }
            else
            {
                IsDiamondADReward = true;
            }
        }
    }

    /// <summary>
    /// Static, and it does not load the saved count itself, so readBaseData must run first in the
    /// session or the count restarts from whatever DiamondAdTimes already holds.
    /// </summary>
    public static void SaveAdTimes()     //保存每次点击钻石广告后观看的次数
    {
        DiamondAdTimes++;
        PlayerPrefs.SetInt("DiamondAdTimes", DiamondAdTimes);

            if (DiamondAdTimes >= 6)
            {
                IsDiamondADReward = false;
            }
            else
            {
                IsDiamondADReward = true;
            }      
       
    }

    //设置新手引导标记
    public void setmenufirst()
    {
        // Turns off the menu guide in memory and in the saved key, so readBaseData later loads 0
        // instead of the default 1.
        menufirst = 0;
        PlayerPrefs.SetInt("menufirst", 0);
    }

    //设置bonus引导标记
    public void setbonusfirst(int num)
    {
        bonusisfirst = num;
        PlayerPrefs.SetInt("bonusfirst", num);
    }

    //保存sale标记
    public void save_sale(int id)
    {
        // The current time in ticks is stored as a string together with the sale id, so the sale's
        // start moment survives a restart.
        saleid = id;
        SaleStartTime = DateTime.Now.Ticks.ToString();

        PlayerPrefs.SetInt("saleid", saleid);
        PlayerPrefs.SetString("salestarttime", SaleStartTime);
    }
    //设置sale标记
    public void set_popsaleflag()
    {
        popsaleflag = 0;
        PlayerPrefs.SetInt("popsaleflag", 0);
    }

    /// <summary>
    /// A grant of 12 gives the first bundle and any other id gives the second. In both cases the
    /// grant is followed by save_sale, an immediate PlayerPrefs.Save, and two UI calls through
    /// MenuUIController.
    /// </summary>
    public void ForSaleGive(int id)
    {
        if (id == 12)           //铜牌
        {
            unlock_armour(1);
            unlock_long(1);
            AddEnergy(60);
            AddMoney(6000);
            AddDiamond(130);
            // save_plane_lock does more than unlock: it makes plane 2 the start plane, equips it
            // from the weapons now unlocked, counts achievement 2 and sends a Platform event. This
            // is why the weapon unlocks come first.
            save_plane_lock(2);
            // Chooses which sale id is recorded: 2 when curgamelevel is 0 or more, otherwise 1.
            if (curgamelevel >= 0)
            {
                save_sale(2);
            }
            else
            {
                save_sale(1);
            }
        }
        else                    //白金
        {
            unlock_armour(4);
            unlock_gun(4);
            unlock_long(3);
            unlock_multiple(3);
            unlock_miss(0);
            save_plane_lock(5);
            save_sale(3);
        }
        // Forces the grants to disk right away instead of waiting for Unity to write PlayerPrefs
        // on its own.
        PlayerPrefs.Save();
        MenuUIController.instance.mainui.sale_buyok(id);
        MenuUIController.instance.mainui.changePlane();

    }

    /// <summary>
    /// Repeats the unlocks of ForSaleGive without any coins, diamonds or energy. Here id 12 records
    /// sale 2 only from curgamelevel 17 up, id 13 gives the second bundle, and any other id only
    /// saves and calls the UI.
    /// </summary>
    public void ForRestore(int id)
    {
        if (id == 12)           //铜牌
        {
            unlock_armour(1);
            unlock_long(1);
            save_plane_lock(2);
            if (curgamelevel >= 17)
            {
                save_sale(2);
            }
            else
            {
                save_sale(1);
            }
        }
        else if (id == 13)                   //白金
        {
            // The same weapon and plane unlocks as the non-12 branch of ForSaleGive;
            // save_plane_lock(5) also makes plane 5 the start plane.
            unlock_armour(4);
            unlock_gun(4);
            unlock_long(3);
            unlock_multiple(3);
            unlock_miss(0);
            save_plane_lock(5);
            save_sale(3);
        }
        // The UI calls below run for every id, including ids that granted nothing.
        PlayerPrefs.Save();
        MenuUIController.instance.mainui.sale_buyok(id);
        MenuUIController.instance.mainui.changePlane();

    }
    //从缓存数据里面读取关卡提示信息
    public void readchall_hint()
    {
        // Missing keys read as 0, so a hint counts as seen only after setchall_hint has stored 1
        // for it.
        if (chahintflag == false)
        {
            chahintflag = true;
            for (int i = 0; i < challengehint.Length; i++)
            {
                challengehint[i] = PlayerPrefs.GetInt("chalhint" + i);
            }
        }
    }

    /// <summary>
    /// Writes only once per hint; later calls find 1 and skip the write.
    /// </summary>
    public void setchall_hint(int index)
    {
        if (challengehint[index] != 1)
        {
            challengehint[index] = 1;
            PlayerPrefs.SetInt("chalhint" + index, 1);
        }
    }

    //从缓存数据里面读取宝箱信息
    public void readbox()
    {
        // Unlike most read methods, the flag is set after the reads; the effect is the same, since
        // the method always runs to the end.
        if (boxflag == false)
        {
            haveboxnum = PlayerPrefs.GetInt("haveboxnum");
            allopenboxnum = PlayerPrefs.GetInt("allopenboxnum");

            for (int i = 0; i < pieceflag.Length; i++)
            {
                pieceflag[i] = PlayerPrefs.GetInt("pieceflag" + i);
            }
       
            boxflag = true;
        }
    }

    /// <summary>
    /// A positive num adds boxes, and a negative num removes them and adds |num| to the opened
    /// total. For example, 3 boxes with num -2 leave 1 box and raise allopenboxnum by 2.
    /// </summary>
    public void savebox(int num)
    {
        // The count is clamped so it never stores a negative box count.
        haveboxnum = haveboxnum + num;
        if (haveboxnum <= 0) haveboxnum = 0;
        if (num != 0)
            PlayerPrefs.SetInt("haveboxnum", haveboxnum);
        // Only removals count as opened boxes; subtracting a negative num adds its size.
        if (num < 0)
        {
            allopenboxnum = allopenboxnum - num;
            PlayerPrefs.SetInt("allopenboxnum", allopenboxnum);
        }
    }

    /// <summary>
    /// Sets the slot to 1 even when it already holds 1; there is no change check here.
    /// </summary>
    public void savepieceflag(int ind)
    {
        pieceflag[ind] = 1;
        PlayerPrefs.SetInt("pieceflag" + ind, 1);
    }

    //从缓存数据里面读取每日任务信息
    public void readdailytask()
    {
        // The daily reset only happens when Platform.GetServerTime() returns a positive value.
        // Otherwise the saved counts load unchanged, so yesterday's progress stays until a load
        // that does get a server time.
        if (dailyflag == false)
        {
            dailyflag = true;
            if (Platform.GetServerTime() > 0)
            {
                String mydate = DateTime.Now.ToShortDateString();
                // A "daytasktime"+date marker that reads 0 means today has not been reset yet:
                // every task slot is zeroed and saved, then the marker is set to 1 so later loads
                // on the same day keep the counts.
                if (PlayerPrefs.GetInt("daytasktime" + mydate) == 0)
                {
                    for (int i = 0; i < daytask_item.Length; i++)
                    {
                        daytask_item[i] = 0;
                        PlayerPrefs.SetInt("daytask" + i, 0);
                    }
                    PlayerPrefs.SetInt("daytasktime" + mydate, 1);
                }
                else
                {
                    for (int i = 0; i < daytask_item.Length; i++)
                    {
                        daytask_item[i] = PlayerPrefs.GetInt("daytask" + i);
                    }
                }
            }
            else
            {
                for (int i = 0; i < daytask_item.Length; i++)
                {
                    daytask_item[i] = PlayerPrefs.GetInt("daytask" + i);
                }
            }
        }
    }

    /// <summary>
    /// Counts finished tasks into slot 0 and returns that count. Tasks 1 to 5 are compared with
    /// finishNum directly, and task 6 adds this session's Time.time to its saved seconds.
    /// </summary>
    public int readdaytask_zero()
    {
        daytask_item[0] = 0;
        // The loop stops before the last slot, because task 6 needs the session time added and is
        // handled separately below.
        for (int i = 1; i < daytask_item.Length - 1; i++)
        {
            if (daytask_item[i] == -1 || daytask_item[i] >= finishNum[i])
                daytask_item[0]++;
        }
        // For example, with 450 saved seconds and Time.time at 160, the sum 610 reaches 600, so
        // task 6 counts even though it is not yet saved.
        if (daytask_item[6] == -1 || daytask_item[6] + (int)Time.time >= finishNum[6])
            daytask_item[0]++;
        return daytask_item[0];
    }

    /// <summary>
    /// Adds one to a task unless it holds -1, which is left as it is.
    /// </summary>
    public void savedailytask(int index)
    {
        if (daytask_item[index] != -1)
        {
            daytask_item[index]++;
            PlayerPrefs.SetInt("daytask" + index, daytask_item[index]);
        }
    }
    /// <summary>
    /// Sets the value directly, -1 included, and writes only when it changes.
    /// </summary>
    public void setdailytask(int index, int num)
    {
        if (daytask_item[index] != num)
        {
            daytask_item[index] = num;
            PlayerPrefs.SetInt("daytask" + index, daytask_item[index]);
        }
    }

    /// <summary>
    /// Like savedailytask, but adds num; a zero num or a slot holding -1 is skipped without a
    /// write.
    /// </summary>
    public void adddailytask(int index, int num)
    {
        if (num != 0 && daytask_item[index] != -1)
        {
            daytask_item[index] += num;
            PlayerPrefs.SetInt("daytask" + index, daytask_item[index]);
        }
    }


    //从缓存数据里面读取每日成就信息
    public void readachievement()
    {
        // ds_star_achi and ds_item_achi are both 18 long, so one loop fills both.
        if (achiflag == false)
        {
            achiflag = true;
            for (int i = 0; i < ds_star_achi.Length; i++)
            {
                ds_star_achi[i] = PlayerPrefs.GetInt("star_achi" + i);
                ds_item_achi[i] = PlayerPrefs.GetInt("item_achi" + i);
            }
            // Item achievements 2, 3 and 4 read as at least 1 even when nothing is saved. This
            // happens only in memory, but saveitemachi adds to these values, so the 1 ends up
            // saved with the first addition.
            if (ds_item_achi[2] == 0) ds_item_achi[2] = 1;
            if (ds_item_achi[3] == 0) ds_item_achi[3] = 1;
            if (ds_item_achi[4] == 0) ds_item_achi[4] = 1;
        }


    }

    /// <summary>
    /// Unlike saveitemachi, it does not call readachievement first, so it needs an earlier
    /// readachievement call in the session to add to saved counts.
    /// </summary>
    public void savestarachi(int index)
    {
        ds_star_achi[index]++;
        PlayerPrefs.SetInt("star_achi" + index, ds_star_achi[index]);
        Platform.flurryEvent_achievement(index, ds_star_achi[index]);
    }
    public void saveitemachi(int index, int num)
    {
        // The saved counts are read first, so a count is added to them and never written over them.
        readachievement();
        ds_item_achi[index] += num;
        PlayerPrefs.SetInt("item_achi" + index, ds_item_achi[index]);
    }


    //从缓存数据里面读取碎片信息
    public void readpiece()
    {
        // There is no once-only flag, so every call reloads from PlayerPrefs and replaces the
        // in-memory counts.
        for (int i = 0; i < piecenum.Length; i++)
        {
            piecenum[i] = PlayerPrefs.GetInt("piecenum" + i);
        }
    }

    /// <summary>
    /// Pieces gained are also added to item achievement 10 with the same amount; a zero num does
    /// nothing.
    /// </summary>
    public void addpiece(int index,int num)
    {
        if (num != 0)
        {
            piecenum[index] = piecenum[index] + num;
            PlayerPrefs.SetInt("piecenum" + index, piecenum[index]);
            // saveitemachi loads achievements first if needed, so the count adds to the saved
            // value.
            saveitemachi(10, num);
        }
    }

    /// <summary>
    /// Fails without changing anything when fewer than num pieces are held. For example, 3 held and
    /// 5 asked returns false and keeps 3.
    /// </summary>
    public bool DecPiece(int index, int num)
    {
        if (piecenum[index] >= num)
        {
            piecenum[index] = piecenum[index] - num;
            PlayerPrefs.SetInt("piecenum" + index, piecenum[index]);
            return true;
        }
        return false;
    }

    //从缓存读取商店信息
    public void readStoreData()
    {
        // Defaults for a fresh install: plane 0 and the first armour, gun and long weapon are
        // unlocked and every other entry is locked. Multiple and missile weapons all start locked,
        // and their equipped type defaults to -1.
        if (storeflag == false)
        {
            storeflag = true;
            for (int i = 0; i < DS_Plane.Length; i++)
            {
                // Only index 0 gets a default of 0, so slot 0 counts as unlocked until a saved
                // value says otherwise.
                if (i == 0)
                {
                    DS_Plane[i].islock = PlayerPrefs.GetInt("planelock" + i, 0); 
                }
                else
                {
                    DS_Plane[i].islock = PlayerPrefs.GetInt("planelock" + i, 1); 
                }
                DS_Plane[i].armourtype = PlayerPrefs.GetInt("armourtype" + i);
                DS_Plane[i].guntype = PlayerPrefs.GetInt("guntype" + i);
                DS_Plane[i].longtype = PlayerPrefs.GetInt("longtype" + i);
                // A missing key reads as -1 here but as 0 for armour, gun and long, which matches
                // init_plane_weapon's -1 for a category with no usable weapon.
                DS_Plane[i].multipletype = PlayerPrefs.GetInt("multipletype" + i, -1);
                DS_Plane[i].misstype = PlayerPrefs.GetInt("misstype" + i, -1);

            }

            for (int i = 0; i < armourlock.Length; i++)
            {
                if (i == 0)
                {
                    armourlock[i].islock = PlayerPrefs.GetInt("armourlock" + i, 0); 
                }
                else
                {
                    armourlock[i].islock = PlayerPrefs.GetInt("armourlock" + i, 1); 
                }
                armourlock[i].curlv = PlayerPrefs.GetInt("armourlockcurlv" + i);


            }

            for (int i = 0; i < gunlock.Length; i++)
            {
                if (i == 0)
                {
                    gunlock[i].islock = PlayerPrefs.GetInt("gunlock" + i, 0); 
                }
                else
                {
                    gunlock[i].islock = PlayerPrefs.GetInt("gunlock" + i, 1); 
                }
                gunlock[i].curlv = PlayerPrefs.GetInt("gunlockcurlv" + i);
            }

            for (int i = 0; i < longlock.Length; i++)
            {
                if (i == 0)
                {
                    longlock[i].islock = PlayerPrefs.GetInt("longlock" + i, 0); 
                }
                else
                {
                    longlock[i].islock = PlayerPrefs.GetInt("longlock" + i, 1); 
                }
                longlock[i].curlv = PlayerPrefs.GetInt("longlockcurlv" + i);
            }

            // These loops have no index-0 exception, so without saved keys getmultipleisunlock and
            // getmissisunlock return false.
            for (int i = 0; i < multiplelock.Length; i++)
            {
                multiplelock[i].islock = PlayerPrefs.GetInt("multiplelock" + i, 1);
                multiplelock[i].curlv = PlayerPrefs.GetInt("multiplelockcurlv" + i);
            }

            for (int i = 0; i < misslock.Length; i++)
            {
                misslock[i].islock = PlayerPrefs.GetInt("misslock" + i, 1);
                misslock[i].curlv = PlayerPrefs.GetInt("misslockcurlv" + i);
            }

            // Plane hints default to 1 when unsaved, and set_planehint stores 0.
            for (int i = 0; i < planehint.Length; i++)
            {
                planehint[i] = PlayerPrefs.GetInt("planehint" + i, 1);          
            }
            // Plane 0's hint is forced to 0 in memory on every load, whatever is saved.
            planehint[0] = 0;
        }

    }

    /// <summary>
    /// Writes only when the hint is still 1, so repeat calls do nothing.
    /// </summary>
    public void set_planehint(int num)
    {
        if (planehint[num]==1)
        {
            planehint[num] = 0;
            PlayerPrefs.SetInt("planehint" + num, 0);          
        }  
    }

    /// <summary>
    /// True as soon as any entry has islock 0. Arrays are scanned from index 0, and an all-locked
    /// array gives false.
    /// </summary>
    public bool getmultipleisunlock()
    {
        for (int i = 0; i < multiplelock.Length; i++)
        {
            if (multiplelock[i].islock == 0)
                return true;
        }
        return false;
    }
    public bool getmissisunlock()
    {
        for (int i = 0; i < misslock.Length; i++)
        {
            if (misslock[i].islock == 0)
                return true;
        }
        return false;
    }
    //保存飞机解锁信息
    public void save_plane_lock(int index)
    {
        // The whole chain runs only on the first unlock; calling it for a plane that is already
        // unlocked does nothing.
        if (DS_Plane[index].islock != 0)
        {
            DS_Plane[index].islock = 0;
            PlayerPrefs.SetInt("planelock" + index, DS_Plane[index].islock);
            // The newly unlocked plane becomes the start plane and gets default weapons before
            // achievement 2 is counted.
            savestartplane(index);
            init_plane_weapon(index);
            saveitemachi(2, 1);
            Platform.flurryEvent_plane(index);
        }
    }

    /// <summary>
    /// For each weapon category, it equips the highest-index weapon that is unlocked and whose
    /// planelevel is at most this plane's level, or -1 if there is none. For example, with armours
    /// 0 and 2 unlocked, planelevels 1 and 3, and plane level 2, armour 0 is chosen.
    /// </summary>
    public void init_plane_weapon(int planeid)
    {
        // Reads MenuDataController.instance, so that controller must exist and hold data for this
        // plane index.
        int planelevel = MenuDataController.instance.PlaneData[planeid].level;
        int equipednum = -1;
        // The loop keeps overwriting equipednum, so the last match, which is the highest index,
        // wins; it does not stop at the first match.
        for (int i = 0; i < armourlock.Length; i++)
        {
            if (armourlock[i].islock == 0 && MenuDataController.instance.ArmourData[i].planelevel <= planelevel)
            {
                equipednum = i;
            }
        }
        save_plane_armour(planeid, equipednum);

        equipednum = -1;
        for (int i = 0; i < gunlock.Length; i++)
        {
            if (gunlock[i].islock == 0 && MenuDataController.instance.MachineGunData[i].planelevel <= planelevel)
            {
                equipednum = i;
            }
        }
        save_plane_gun(planeid, equipednum);

        equipednum = -1;
        for (int i = 0; i < longlock.Length; i++)
        {
            if (longlock[i].islock == 0 && MenuDataController.instance.longmissileData[i].planelevel <= planelevel)
            {
                equipednum = i;
            }
        }
        save_plane_long(planeid, equipednum);

        equipednum = -1;
        for (int i = 0; i < multiplelock.Length; i++)
        {
            if (multiplelock[i].islock == 0 && MenuDataController.instance.MultipleData[i].planelevel <= planelevel)
            {
                equipednum = i;
            }
        }
        save_plane_multiple(planeid, equipednum);

        equipednum = -1;
        for (int i = 0; i < misslock.Length; i++)
        {
            if (misslock[i].islock == 0 && MenuDataController.instance.YoudaodanData[i].planelevel <= planelevel)
            {
                equipednum = i;
            }
        }
        save_plane_miss(planeid, equipednum);
    }

    //保存玩家装备装甲
    public void save_plane_armour(int index, int equipednum)
    {
        // Writes only on change. The same pattern holds for gun, long, multiple and missile below,
        // so re-saving an equal value does not touch PlayerPrefs.
        if (DS_Plane[index].armourtype != equipednum)
        {
            DS_Plane[index].armourtype = equipednum;
            PlayerPrefs.SetInt("armourtype" + index, equipednum);
        }
    }
    //保存玩家装备机枪
    public void save_plane_gun(int index, int equipednum)
    {
        if (DS_Plane[index].guntype != equipednum)
        {
            DS_Plane[index].guntype = equipednum;
            PlayerPrefs.SetInt("guntype" + index, equipednum);
        }
    }
    //保存玩家装备长炮
    public void save_plane_long(int index, int equipednum)
    {
        if (DS_Plane[index].longtype != equipednum)
        {
            DS_Plane[index].longtype = equipednum;
            PlayerPrefs.SetInt("longtype" + index, equipednum);
        }
    }

    //保存玩家装备多联装
    public void save_plane_multiple(int index, int equipednum)
    {
        if (DS_Plane[index].multipletype != equipednum)
        {
            DS_Plane[index].multipletype = equipednum;
            PlayerPrefs.SetInt("multipletype" + index, equipednum);
        }
    }
    //保存玩家装备导弹
    public void save_plane_miss(int index, int equipednum)
    {
        if (DS_Plane[index].misstype != equipednum)
        {
            DS_Plane[index].misstype = equipednum;
            PlayerPrefs.SetInt("misstype" + index, equipednum);
        }
    }

    //保存玩家装备装甲信息
    public void save_weapon_armour(int index, weaponlock wea)
    {
        // Replaces the whole entry with wea and saves both fields. If the entry was locked (islock
        // 1) beforehand, an extra Platform store event with -1 is sent first, then one with the
        // new level.
        if (armourlock[index].islock == 1)
        {
            Platform.flurryEvent_store(0, index, -1);
        }
        // The level event is sent for every call, including calls that do not change the level.
        Platform.flurryEvent_store(0, index, wea.curlv);
        armourlock[index] = wea;
        PlayerPrefs.SetInt("armourlock" + index, wea.islock);
        PlayerPrefs.SetInt("armourlockcurlv" + index, wea.curlv);
    }

    /// <summary>
    /// Unlocks and sends the -1 event only when the entry was still locked, so repeat calls do
    /// nothing.
    /// </summary>
    public void unlock_armour(int index)
    {
        if (armourlock[index].islock != 0)
        {
            armourlock[index].islock = 0;
            PlayerPrefs.SetInt("armourlock" + index, 0);
            Platform.flurryEvent_store(0, index, -1);
        }
    }

    //保存玩家装备机枪信息
    public void save_weapon_gun(int index, weaponlock wea)
    {
        if (gunlock[index].islock == 1)
        {
            Platform.flurryEvent_store(1, index, -1);
        }
        Platform.flurryEvent_store(1, index, wea.curlv);
        gunlock[index] = wea;
        PlayerPrefs.SetInt("gunlock" + index, wea.islock);
        PlayerPrefs.SetInt("gunlockcurlv" + index, wea.curlv);
    }

    /// <summary>
    /// This one has no locked check: every call rewrites the key and sends the Platform event
    /// again.
    /// </summary>
    public void unlock_gun(int index)
    {
        gunlock[index].islock = 0;
        PlayerPrefs.SetInt("gunlock" + index, 0);
        Platform.flurryEvent_store(1, index, -1);
    }

    //保存玩家装备长炮信息
    public void save_weapon_long(int index, weaponlock wea)
    {
        if (longlock[index].islock == 1)
        {
            Platform.flurryEvent_store(2, index, -1);
        }
        Platform.flurryEvent_store(2, index, wea.curlv);
        longlock[index] = wea;
        PlayerPrefs.SetInt("longlock" + index, wea.islock);
        PlayerPrefs.SetInt("longlockcurlv" + index, wea.curlv);
    }

    public void unlock_long(int index)
    {
        if (longlock[index].islock != 0)
        {
            longlock[index].islock = 0;
            PlayerPrefs.SetInt("longlock" + index, 0);
            Platform.flurryEvent_store(2, index, -1);
        }
    }
    //保存玩家装备多联装信息
    public void save_weapon_multiple(int index, weaponlock wea)
    {
        if (multiplelock[index].islock == 1)
        {
            Platform.flurryEvent_store(3, index, -1);
        }
        Platform.flurryEvent_store(3, index, wea.curlv);
        multiplelock[index] = wea;
        PlayerPrefs.SetInt("multiplelock" + index, wea.islock);
        PlayerPrefs.SetInt("multiplelockcurlv" + index, wea.curlv);
    }

    public void unlock_multiple(int index)
    {
        if (multiplelock[index].islock != 0)
        {
            multiplelock[index].islock = 0;
            PlayerPrefs.SetInt("multiplelock" + index, 0);
            Platform.flurryEvent_store(3, index, -1);
        }
    }
    /// <summary>
    /// Unlocks multiple weapon 1 without checking its current state, and always sends the Platform
    /// event.
    /// </summary>
    public void save_multiple_bonus()
    {
        multiplelock[1].islock = 0;
        PlayerPrefs.SetInt("multiplelock" + 1, 0);
        Platform.flurryEvent_store(3, 1,-1);
    }

    //保存玩家装备导弹信息
    public void save_weapon_miss(int index, weaponlock wea)
    {
        if (misslock[index].islock == 1)
        {
            Platform.flurryEvent_store(4, index, -1);
        }
        Platform.flurryEvent_store(4, index, wea.curlv);
        misslock[index] = wea;
        PlayerPrefs.SetInt("misslock" + index, wea.islock);
        PlayerPrefs.SetInt("misslockcurlv" + index, wea.curlv);
    }

    public void unlock_miss(int index)
    {
        if (misslock[index].islock != 0)
        {
            misslock[index].islock = 0;
            PlayerPrefs.SetInt("misslock" + index, 0);
            Platform.flurryEvent_store(4, index, -1);
        }
    }

    //读取所有挑战记录
    public void readChallenge()
    {
        // Unsaved challenges read an empty time string and a count of 3.
        if (challengeflag == false)
        {
            challengeflag = true;
            // Bound of 4 matches the DS_Challenge size set in Awake.
            for (int i = 0; i < 4; i++)
            {
                DS_Challenge[i].challengetime = PlayerPrefs.GetString("challengetime" + i);
                DS_Challenge[i].challengenum = PlayerPrefs.GetInt("challengenum" + i, 3);
            }
        }
    }

    /// <summary>
    /// Replaces the whole entry and saves both fields, with no change check.
    /// </summary>
    public void saveChallenge(int num,DateSave_Challenge ds)
    {
        DS_Challenge[num]=ds;
        PlayerPrefs.SetString("challengetime" +num, DS_Challenge[num].challengetime);
        PlayerPrefs.SetInt("challengenum" + num, DS_Challenge[num].challengenum);
    }



    //奖励宝箱数
    public void Addbox(int num)
    {
        // readbox runs first so the reward adds to the saved count rather than to an unloaded 0;
        // unlike savebox, there is no clamp and no opened count.
        readbox();
        haveboxnum = haveboxnum + num;
        PlayerPrefs.SetInt("haveboxnum", haveboxnum);
    }

    //奖励金钱
    public void AddMoney(int num, bool late = false)
    {
        // No upper bound or sign check; a negative num also lowers the total. late is only passed
        // on to infoUpdate.
        allmoney = allmoney + num;
        PlayerPrefs.SetInt("coin", allmoney);
        MenuUIController.instance.uplineui.infoUpdate(late);
    }

    //奖励钻石
    public void AddDiamond(int num, bool late = false)
    {
        alldiamond = alldiamond + num;
        PlayerPrefs.SetInt("diamond", alldiamond);
        MenuUIController.instance.uplineui.infoUpdate(late);
    }

    //奖励能量
    public void AddEnergy(int num, bool late = false)
    {
        // Rewards can push energy above maxenergy; recoverEnergy then stops the refill and keeps it.
        allenergy = allenergy + num;
        PlayerPrefs.SetInt("energy", allenergy);
        MenuUIController.instance.uplineui.infoUpdate(late);
    }
    //恢复能量
    public bool recoverEnergy(int num)
    {
        // A zero amount reports "not full" even when energy is already at the maximum.
        if (num == 0) return false;
        // Energy a reward took to or past the maximum is kept, and the refill stops.
        if (allenergy >= maxenergy) return true;
        allenergy = allenergy + num;
        if (allenergy >= maxenergy)
        {
            allenergy = maxenergy;
            PlayerPrefs.SetInt("energy", allenergy);
            MenuUIController.instance.updateenergy();
            return true;
        }
        else
        {
            PlayerPrefs.SetInt("energy", allenergy);
            MenuUIController.instance.updateenergy();
            return false;
        }
    }


    //设置能量最大值
    public void SetMaxenergy(int num, bool late = false)
    {
        // The refill clock restarts only when energy is at or above the old maximum and below the
        // new one, because raising the cap is what starts recovery. For example, 30/30 plus 5
        // restarts it, while 40/30 plus 5 does not.
        if (allenergy >= maxenergy && allenergy < maxenergy + num)
        {
            EnergyStartTime = DateTime.Now.Ticks.ToString();
            PlayerPrefs.SetString("energystarttime", EnergyStartTime);
        }
        // Every call counts as one raise in energylimittimes, whatever num is.
        maxenergy = maxenergy + num;
        energylimittimes++;
        PlayerPrefs.SetInt("maxenergy", maxenergy);
        PlayerPrefs.SetInt("energylimittimes", energylimittimes);
        MenuUIController.instance.uplineui.infoUpdate(late);
    }

    //设置能量开始计时的初值
    public void SetEnergyStarttime(string time)
    {
        EnergyStartTime = time;
        PlayerPrefs.SetString("energystarttime", EnergyStartTime);
    }

    //减钱
    public bool DecMoney(int num)
    {
        // Returns false and changes nothing when the balance is short; the UI refresh happens only
        // on success.
        if (allmoney >= num)
        {
            allmoney = allmoney - num;
            PlayerPrefs.SetInt("coin", allmoney);
            MenuUIController.instance.uplineui.infoUpdate(false);
            return true;
        }
        return false;
    }

    //减钻石
    public bool DecDiamond(int num)
    {
        if (alldiamond >= num)
        {
            alldiamond = alldiamond - num;
            PlayerPrefs.SetInt("diamond", alldiamond);
            MenuUIController.instance.uplineui.infoUpdate(false);
            return true;
        }
        return false;
    }

    //减能量
    public bool DecEnergy(int num)
    {
        // Fails when energy is short, so energy never goes below 0 through this method.
        if (allenergy >= num)
        {
            // Starting to spend from full starts the refill clock. For example, 30/30 minus 5
            // gives 25 and stamps the time, while 32/30 minus 1 gives 31 and does not.
            if (allenergy >= maxenergy && allenergy - num < maxenergy)
            {
                EnergyStartTime = DateTime.Now.Ticks.ToString();
                PlayerPrefs.SetString("energystarttime", EnergyStartTime);
            }
            allenergy = allenergy - num;
            PlayerPrefs.SetInt("energy", allenergy);
            MenuUIController.instance.uplineui.infoUpdate(false);
            return true;
        }
        return false;
    }

    //读取所有关卡记录
    public void readAllLevel()
    {
        // curgamelevel is reloaded here too, so it matches readBaseData even when only this method
        // ran.
        if (alllevelflag == false)
        {
            alllevelflag = true;
            curgamelevel = PlayerPrefs.GetInt("curlevel");
            nextlevel = PlayerPrefs.GetInt("nextlevel");
            for (int i = 0; i < biglevelinfo.Length; i++)
            {
                biglevelinfo[i] = PlayerPrefs.GetInt("biglevel" + i);
            }
            for (int i = 0; i < levelstar.Length; i++)
            {
                levelstar[i] = PlayerPrefs.GetInt("levelstar" + i);
            }
            for (int i = 0; i < levelboxinfo.Length; i++)
            {
                levelboxinfo[i] = PlayerPrefs.GetInt("levelbox" + i);
            }

            // A zero millions place means the flag is not set. The first big level always gets it
            // and is saved, so level 0 is open from the start.
            if (biglevelinfo[0] / 1000000 == 0)
            {
                biglevelinfo[0] = biglevelinfo[0] + 1000000;
                setlevel(0, biglevelinfo[0]);
            }

            // curgamelevel / 6 picks the big level; for example, level 13 is big level 2. That
            // level gets its flag once the star total reaches the maxstar from
            // MenuDataController's levellockinfo.
            if (biglevelinfo[curgamelevel / 6] / 1000000 == 0 && GetAllstar() >= MenuDataController.instance.levellockinfo[curgamelevel / 6].maxstar)
            {
                biglevelinfo[curgamelevel / 6] = biglevelinfo[curgamelevel / 6] + 1000000;
                setlevel(curgamelevel / 6, biglevelinfo[curgamelevel / 6]);
            }
        }
    }

    /// <summary>
    /// Marks a level box as taken; the write happens once.
    /// </summary>
    public void setlevelbox(int index)
    {
        if (levelboxinfo[index] != 1)
        {
            levelboxinfo[index] = 1;
            PlayerPrefs.SetInt("levelbox" + index, 1);
        }
    }

    /// <summary>
    /// The only writer of "biglevel" keys here; it stores the packed value as given.
    /// </summary>
    public void setlevel(int levelindex, int val)
    {
        biglevelinfo[levelindex] = val;
        PlayerPrefs.SetInt("biglevel" + levelindex, val);
    }

    /// <summary>
    /// Sums callevel_star over all 8 big levels, so the unlock flag in the millions place never
    /// adds stars.
    /// </summary>
    public int GetAllstar()
    {
        int result = 0;
        for (int i = 0; i < biglevelinfo.Length; i++)
        {
            result = result + callevel_star(biglevelinfo[i]);
        }
        return result;
    }


    /// <summary>
    /// Adds the flag without checking it first. The star sum ignores it anyway, because
    /// callevel_star drops everything from the millions place up.
    /// </summary>
    public void Setlevelunlock()
    {
            biglevelinfo[curgamelevel / 6] = biglevelinfo[curgamelevel / 6] + 1000000;
            setlevel(curgamelevel / 6, biglevelinfo[curgamelevel / 6]);        
    }

    public int getlevel_star(int lv_ind)
    {
        return callevel_star(biglevelinfo[lv_ind]);
    }

    /// <summary>
    /// Strips the millions flag, then adds up the remaining decimal digits. For example, 1000332
    /// gives 332, and 3+3+2 = 8. Values below 10 are returned directly, which is the same as their
    /// digit sum.
    /// </summary>
    public int callevel_star(int num)
    {
        num %= 1000000;
        // A value under 10 is already its own digit sum, so the loop is not needed for it.
        if (num < 10)
        {
            return num; 
        }
        int result = 0;
        while (num > 0)
        {
            result += num % 10;
            num /= 10;
        }
        return result;
    }
    /// <summary>
    /// Spends experience on each rank step in turn. The number of steps paid gives the rank, and
    /// the rest is progress toward the next step.
    /// </summary>
    public expdata GetExp()
    {
        int dAllexp = allexp;
        expdata ex = default(expdata);
        ex.allexp = dAllexp;
        ex.level = 0;
        int levelnum = 0;
        // The loop stops at the first unaffordable step, so a later, cheaper step is not taken
        // (15364 is followed by 13926) and the rank only rises with experience.
        for (int i = 0; i < 18; i++)
        {
            if (dAllexp - playerExp[i] >= 0)
            {
                dAllexp -= playerExp[i];
                levelnum = i + 1;
            }
            else
            {
                break;
            }
        }
        // level counts from 1. For example, allexp 500 pays 160 and 307, leaving 33, so levelnum
        // is 2, level is 3, the name is rankname[2], curexp is 33 and maxexp is 1010.
        ex.level = levelnum + 1;
        ex.name = rankname[levelnum];
        ex.curexp = dAllexp;
        // After all 18 steps, there is no next cost (maxexp 0) and no next name (null).
        if (levelnum >= 18)
        {
            ex.maxexp = 0;
            ex.nextname = null;
        }
        else
        {
            ex.maxexp = playerExp[levelnum];
            ex.nextname = rankname[levelnum + 1];
        }
        return ex;
    }


    /// <summary>
    /// Promotes the player by one rank. Experience is set to the total cost of all steps up to and
    /// including the next unpaid one, plus 1, and saved. For example, allexp 500 (levelnum 2)
    /// becomes 160+307+1010+1 = 1478.
    /// </summary>
    public void SetExp()
    {
        int dAllexp = allexp;
        int levelnum = 0;
        for (int i = 0; i < 18; i++)
        {
            if (dAllexp - playerExp[i] >= 0)
            {
                dAllexp -= playerExp[i];
                levelnum = i + 1;
            }
            else
            {
                break;
            }
        }
        // The leftover is dropped; the new total is rebuilt from the table alone.
        dAllexp = 0;
        // levelnum is capped at 17, so the loop below reads at most playerExp[0..17], the whole
        // 18-entry table.
        if (levelnum >= 18) levelnum = 17;
        for (int i = 0; i < levelnum + 1; i++)
        {

            dAllexp = dAllexp + playerExp[i];
         }
        // The extra 1 keeps GetExp above the exact step total, with 1 point of progress, so the
        // rank is reached with no rounding doubt.
        dAllexp = dAllexp + 1;
        allexp = dAllexp;
        PlayerPrefs.SetInt("exp", allexp);
    }

    /// <summary>
    /// Valid for indexes 0 to 18, the length of rankname.
    /// </summary>
    public string getplayername(int nameindex)
    {
        return rankname[nameindex];
    }

    /// <summary>
    /// Unlocked plane indexes in ascending order; the list is empty when every plane is locked.
    /// </summary>
    public List<int> GetUnlockPlane()
    {
        List<int> result = new List<int>();
        for (int i = 0; i < DS_Plane.Length; i++)
        {
            if (DS_Plane[i].islock == 0)
            {
                result.Add(i);
            }
        }
        return result;
    }



    /// <summary>
    /// Energy as a fraction of the maximum; it can go above 1 when rewards take energy past
    /// maxenergy.
    /// </summary>
    public float GetEnergyrota()
    {
        return (float)allenergy / maxenergy;
    }

    /// <summary>
    /// PlayerPrefs.DeleteAll removes every key, not only the ones used here. In-memory fields and
    /// the once-only read flags stay as they are.
    /// </summary>
    public void DelAll()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Missing energy; it is negative when energy is above the maximum.
    /// </summary>
    public int GetDelEnergy()
    {
        return maxenergy - allenergy;
    }

    public void Setfirstmoregame()    //更多界面引导
    {
        firstshowgame = 1;
        PlayerPrefs.SetInt("firstshowgame", 1);
    }

    /// <summary>
    /// Reads 1 for a level whose key has never been written, and 0 after SetLevel_first.
    /// </summary>
    public int getlevel_first(int lv)
    {
        return PlayerPrefs.GetInt("levelfirst_start" + lv, 1);
    }
    public void SetLevel_first(int lv)
    {
        PlayerPrefs.SetInt("levelfirst_start" + lv, 0);
    }

    void OnDestroy()
    {
        // Clears the static reference when this object, the kept one, is destroyed.
        if (instance == this)
        {
            instance = null;
        }
    }


    void OnApplicationQuit()
    {
        // Adds this session's seconds to the play-time task before quit, to the saved tasks read
        // first.
        readdailytask();
        adddailytask(6, (int)Time.time);
        int noenergytimes = GetDelEnergy();
        // The energy notification choice happens only before 19:00. From 19:00 on, slot 0 is not
        // set here.
        if (DateTime.Now.Hour < 19)
        {
            // Compares the seconds left until 19:00 with 300 seconds per missing energy. For
            // example, at 17:30:00 there are 5400 seconds left; with 10 missing, 3000 fits, so
            // notification[1] is used, and with no missing energy it is notification[0].
            if ((19 - DateTime.Now.Hour) * 60 * 60 - DateTime.Now.Minute * 60 - DateTime.Now.Second >= noenergytimes * 30 * 10 && noenergytimes > 0)
            {
                Platform.setNotification(0, 1, 0, Platform.notification[1]);
            }
            else
            {
                Platform.setNotification(0, 1, 0, Platform.notification[0]);
            }
        }
        // Slots 1 to 6 are set on every quit, whatever the time or energy.
        Platform.setNotification(1, 1, 0, Platform.notification[2]);
        Platform.setNotification(2, 1, 0, Platform.notification[2]);
        Platform.setNotification(3, 1, 0, Platform.notification[1]);
        Platform.setNotification(4, 1, 0, Platform.notification[3]);
        Platform.setNotification(5, 1, 0, Platform.notification[3]);
        Platform.setNotification(6, 1, 0, Platform.notification[3]);       

    }



    /// <summary>
    /// On regaining focus after a loss, every scheduled notification is cancelled; on losing focus,
    /// data is saved and notifications are scheduled the same way as on quit.
    /// </summary>
    void OnApplicationFocus(bool isfocus)
    {
        if (isfocus)
        {
            // islostfocus is never reset, so after the first loss every later focus gain cancels
            // notifications.
            if (islostfocus == true)
            {
                Platform.cancleAllNotification();
            }
        }
        else
        {
            islostfocus = true;
            // Forces PlayerPrefs to disk on focus loss, so changes survive if the app is killed in
            // the background.
            PlayerPrefs.Save();
            int noenergytimes = GetDelEnergy();
            if (DateTime.Now.Hour < 19)
            {
                if ((19 - DateTime.Now.Hour) * 60 * 60 - DateTime.Now.Minute * 60 - DateTime.Now.Second >= noenergytimes * 30 * 10 && noenergytimes>0)
                {
                    Platform.setNotification(0, 1, 0, Platform.notification[1]);
                }
                else
                {
                    Platform.setNotification(0, 1, 0, Platform.notification[0]);
                }
            }
            Platform.setNotification(1, 1, 0, Platform.notification[2]);
            Platform.setNotification(2, 1, 0, Platform.notification[2]);
            Platform.setNotification(3, 1, 0, Platform.notification[1]);
            Platform.setNotification(4, 1, 0, Platform.notification[3]);
            Platform.setNotification(5, 1, 0, Platform.notification[3]);
            Platform.setNotification(6, 1, 0, Platform.notification[3]);   
        }
    }
}
