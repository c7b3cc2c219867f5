/*
 * Runs either a level's three tasks in order or a single challenge task, then handles game over
 * and star ratings. Awake copies the level number and mode from GlobalInf. Start loads the level's
 * three step types and star conditions from DataController. Update sends each frame to the guide,
 * level or challenge path. Each path chooses and starts CurTask on its first call, then ticks the
 * task and accumulates alltime until FinishState is set. gameover ends the task, sets the global
 * flags and schedules the result UI. check_star judges the recorded results against the level's
 * star conditions.
 */
using UnityEngine;
using System.Collections.Generic;

public class TasksController : MonoBehaviour
{
	public int curlevelnum;

	/// <summary>
	/// Start overwrites indices 0 to 2, so the list must already hold at least three entries.
	/// </summary>
	public List<int> TaskIDList;
	/// <summary>
	/// Filled at index curtaskindex-1 as each level task finishes; star type 1 reads index 2.
	/// </summary>
	public List<bool> TaskIsSuccess;

	public GameLevel curgamelevel;
	/// <summary>
	/// Index of the next task to start, so after ChangeTask it is one past the running task.
	/// </summary>
	int curtaskindex;

	public BaseTask CurTask;

	public FightingTask fightingtask;
	public TakeoffTask takeofftask;
	public LandingTask landingtask;
	public FlyToTask flytotask;
	public SurvivalTask survivaltask;
	public HideTask hidetask;
	public GuideTask guidetask;



    bool initobjflag;



    public static TasksController instance;



    public TASKMODE taskmode;
    public int chanllengeid;
    public int challengemode;

    public SurvivalChanllenge survivalchanllenge;
    public TeamDeathmatch teamdeathmatch;
    public DefendTheBase defendthebase;
    public FreeForAll freeforall;






    public bool is_gameover;


    public List<LevelStar> StarList;

    public bool hide_find;
    public bool speed_rate_flag;


    /// <summary>
    /// Seconds accumulated while a task is being ticked; star type 5 compares against it.
    /// </summary>
    public float alltime;



    public int curwave;




    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        curlevelnum=GlobalInf.CurrentLevel;


        taskmode = GlobalInf.gamemode;
        chanllengeid = GlobalInf.chanllengeid;
        challengemode = GlobalInf.chanllenge_mode;





    }

	void Start()
	{
        curgamelevel = DataController.instance.DataLevel[GlobalInf.CurrentLevel];
		for (int i = 0; i < 3; i++) 
		{
			TaskIDList[i]=DataController.instance.DataStep[curgamelevel.gamestepid[i]].steptype;
		}
        for (int i = 0; i < 3; i++)
        {
            StarList[i] = DataController.instance.DataLevelstar[curgamelevel.starid[i]];
            
        }



        initobjflag = false;
        

        
	}



	// Update is called once per frame
	void Update () 
    {
        // While loading, or once the game is over, the update path is called a single time so the
        // first task is chosen and started (in level mode, objects are spawned too). After that,
        // initobjflag stays true and nothing more runs here.
        if (is_gameover || !GlobalInf.loading_over)
        {
            if (!initobjflag)
            {
                initobjflag = true;
                if (GlobalInf.gamefirst)
                {
                    guide_update();
                }
                else if (taskmode == TASKMODE.level)
                {
                    level_update();
                }
                else
                {
                    chanllenge_update();
                }
            }
        }
        else
        {
            // After loading, guide mode takes precedence over taskmode; a taskmode other than
            // level or chanllenge does nothing.
            if (!GlobalInf.gamefirst)
            {
                switch (taskmode)
                {
                    case TASKMODE.level:
                        level_update();
                break;
                    case TASKMODE.chanllenge:
                        chanllenge_update();
                break;
                }
            }
            else
           {
               guide_update();
            
            }


        }








        

	}
	


    public void guide_update()
    {
        if (CurTask == null)
        {
			CurTask = guidetask;
            CurTask.MyStart();
        }
        else
        {
            alltime += Time.deltaTime;
            CurTask.MyUpdate();
            if (CurTask.FinishState)
            {
                // A finished guide task always counts as success.
                plane_smothfollow.instance.cam_move.diedmove();
                gameover(true);
            }
        }
        
    }

    public void chanllenge_update()
    {
        if (CurTask == null)
        {
            changechanllenge();


        }
        else
        {
            alltime += Time.deltaTime;
            CurTask.MyUpdate();
            if (CurTask.FinishState)
            {
                plane_smothfollow.instance.cam_move.diedmove();
                gameover(CurTask.isSuccess);
            }
        }



    }

    public void level_update()
    {
        if (CurTask == null)
        {
            ChangeTask();
            Create_obj_res();
        }
        else
        {
            alltime += Time.deltaTime;
            CurTask.MyUpdate();
            if (CurTask.FinishState)
            {
                // curtaskindex was already advanced by ChangeTask, hence the -1. Example: while
                // the third task runs the index is 3, so its result goes to slot 2, and since 3 is
                // not below 3 the game ends.
                TaskIsSuccess[curtaskindex-1]=CurTask.isSuccess;
                if (curtaskindex < 3)
                {
                    ChangeTask();
                }
                else
                {
                    plane_smothfollow.instance.cam_move.diedmove();
                    gameover(true);
                }
            }
        }
        
    }

    /// <summary>
    /// Creates the enemy and friend AIs for all three steps, disabling both pools after each step's
    /// batch.
    /// </summary>
    public void Create_obj_res()
    {
        GameStep step = new GameStep();

        for (int i = 0; i < 3; i++)
        {
            step = DataController.instance.DataStep[curgamelevel.gamestepid[i]];

            for (int j = 0; j < step.enemy_id_num.Count; j++)
            {
                AIPool.instance.creat_AI(step.enemy_id_num[j]);
            }

            for (int j = 0; j < step.fri_id_num.Count; j++)
            {
                FriendPool.instance.creat_AI_Fri(step.fri_id_num[j]);
            }
            AIPool.instance.DisableAllAI();
            FriendPool.instance.DisableAllFri();
        }

        
    }

	public void ChangeTask()
	{
		if (CurTask != null) 
		{
			CurTask.MyEnd();
		}

		// Step types 0 to 5 select a task; any other code leaves CurTask as it was.
		switch(TaskIDList[curtaskindex])
		{
		case 0:
			CurTask=takeofftask;
			
			break;
		case 1:
			CurTask=fightingtask;
			
			break;
		case 2:
			CurTask=landingtask;
			
			break;
		case 3:
			CurTask=flytotask;
			
			break;
		case 4:
			CurTask=survivaltask;
			break;
		case 5:
			CurTask=hidetask;
			break;

		}

		// stepid is assigned before MyStart so the task starts with this step's id.
		CurTask.stepid = curgamelevel.gamestepid [curtaskindex];
        CurTask.MyStart();
        
        curtaskindex++;

	}

    public void changechanllenge()
    {
        if (CurTask != null)
        {
            CurTask.MyEnd();
        }
        // Reset on every change and set again only for challenge 9.
        GlobalInf.isInternalInjury = false;
        

        switch (chanllengeid)
        {
            case 6: CurTask = survivalchanllenge; break;
            case 7: CurTask = teamdeathmatch; break;
            case 8: CurTask = defendthebase; break;
            case 9: CurTask = freeforall; GlobalInf.isInternalInjury = true;   break;
           

        }

        CurTask.MyStart();
    }

    public void gameover(bool issuccess)
    {
        
        // The task is ended, the plane marked dead and music stopped. The result screen appears
        // 3.5 seconds later through Invoke by method name.
        CurTask.MyEnd();
        PlaneMoveController.instance.isdied = true;
        is_gameover = true;
        

        GlobalInf.gameover = true;
        
        MonoInstance<AudioController>.instance.stopgamemusic();

        gamesucc = issuccess;
        
        Invoke("UIgameover",3.5f);
    }
	/// <summary>
	/// Carries the outcome from gameover to the delayed UIgameover call.
	/// </summary>
	bool gamesucc;

    /// <summary>
    /// Same shutdown as gameover, but always a failure and with the result screen shown at once.
    /// </summary>
    public void gameover_relive()
    {

        CurTask.MyEnd();
        PlaneMoveController.instance.isdied = true;
        is_gameover = true;


        GlobalInf.gameover = true;

        MonoInstance<AudioController>.instance.stopgamemusic();

        gamesucc = false;
        UIgameover();

    }




    public void UIgameover()
    {
        

        // Reads GlobalInf.gamemode directly rather than the taskmode cached in Awake.
        if (GlobalInf.gamemode == TASKMODE.level)
        {

            GameUIController.instance.enable_resultui_level(gamesucc);
        }
        else
        {
            switch (GlobalInf.chanllengeid)
            {
                case 6: GameUIController.instance.enable_result_sur(); break;
                case 7: GameUIController.instance.enable_result_tdm(); break;
                case 8: GameUIController.instance.enable_result_dtb(); break;
                case 9: GameUIController.instance.enable_result_ffa(); break;

            }
        }

        
    }




    public int GetTasknum()
	{
		return curtaskindex;
	}

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }




    /// <summary>
    /// Returns one flag per star slot, in StarList order.
    /// </summary>
    public bool[] check_star()
    {
        bool[] isone=new bool[3];
        for (int i = 0; i < 3; i++)
        {
            isone[i]=onestar(StarList[i]);
        }

        return isone;
    }


    /// <summary>
    /// Type 1 needs the third task to have succeeded. Type 2 needs HP above sontype percent, e.g.
    /// sontype 80 requires more than 0.8. Types 3 and 4 defer to the pools. Type 5 needs alltime at
    /// most sontype seconds. Type 6 needs hide_find unset, and type 7 needs speed_rate_flag set.
    /// Unknown types give false.
    /// </summary>
    public bool onestar(LevelStar ls)
    {
        switch (ls.type)
        {
            case 1:
                if (TaskIsSuccess[2])
                {
                    return true;
                }
                break;
            case 2:
                if (plane_smothfollow.instance.GetHPpercent() >(float) ls.sontype / 100)
                {
                    return true;
                }
                break;
            case 3:
                return AIPool.instance.check_list_num(ls.sontype);
            case 4:
                return FriendPool.instance.check_list_num(ls.sontype);
            case 5:
                if (alltime<=ls.sontype)
                {
                    return true;
                }
                break;
            case 6:
                if (!hide_find)
                {
                    
                    return true;
                }
                break;
            case 7:
                if (speed_rate_flag)
                {
                    return true;
                }
                break;

        }
        return false;
        
    }









}
