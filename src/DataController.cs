/*
 * Holds the game's data tables as one shared instance and converts the cross-references between
 * them. Tables store references as the ID of a row in another list. Each join method searches the
 * target list and overwrites that ID in place with the row's position, so consumers such as
 * DefendTheBase can index directly. A value of -1 means no reference and is left alone. After a
 * join the fields hold positions rather than IDs, so each join must run before those positions are
 * used, and only once on a given set of data.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class DataController : MonoBehaviour
{
		/// <summary>
		/// Set by the first instance to wake. Because of ExecuteInEditMode, Awake also runs in the
		/// editor.
		/// </summary>
		public static DataController instance;
		//关卡名称
		public List<GameLevel> DataLevel;
		//关卡类型
		public List<GameStep> DataStep;
		public List<NpcData> DataNPC;
		public List<Attribute> DataAttribute;
		public List<LevelStar> DataLevelstar;
		public List<PosRot> AIStartPos;
		public List<NPC_ID_num> DataBuild_AI;
		public List<NPC_ID_num> DataBuild_Fri;
		public List<NPC_ID_num> DataBuild_AI_sea;
		public List<NPC_ID_num> DataBuild_Fri_sea;
		public List<NPC_ID_num> sea_ship_AI;
		public List<NPC_ID_num> sea_ship_Fri;
		//every challenge data
		public List<TDMData> tdmdata;
		public List<DTBData> dtbdata;
		public List<FFAData> ffadata;
		public List<SurData> surdata;
		public List<PieceData> piecedata;
	string debuglog;
	public float[] resultratio=new float[]{1.3f,1,0.8f,0.6f,0.5f};

		// Initialisation
	void Awake () {
        // A later DataController leaves the registered instance in place.
        if (instance == null)
        {
            instance = this;

        }
	}
	/// <summary>
	/// Only the step-to-NPC join runs here; the level, NPC and star joins are separate calls.
	/// </summary>
	public void list_join () {
		//任务类型ID_NPC
        join_step_npc();
	}
	/// <summary>
	/// Converts the attribute IDs of every challenge table into DataAttribute positions.
	/// </summary>
	public void join_challenge_att () {
		join_dtb_att ();
		join_ffa_att ();
		join_sur_att ();
		join_tdm_att ();
	}
	/// <summary>
	/// Expects at least three tdmdata entries. Example: planeatt 105 with DataAttribute IDs 101,
	/// 105, 110 stops at j = 1 and becomes 1.
	/// </summary>
	public void join_tdm_att () {
		//tdm mode
		for (int i=0; i<3; i++) {
			for (int j=0; j<DataAttribute.Count; j++) {
				if (tdmdata [i].planeatt != -1) {
					if (tdmdata [i].planeatt == DataAttribute [j].ID) {
						tdmdata [i].planeatt = j;
						break;
					} else if (j == (DataAttribute.Count - 1)) {
						Debug.Log ("tdm " + i+"  not found att!");
						Debug.Log ("can not find id:tdm.planeatt - att");
					}
				}
			}
		}
	}
	/// <summary>
	/// Each wave's enemyatt entry is joined separately, so after the call the list may mix -1 with
	/// positions.
	/// </summary>
	public void join_sur_att () {
		//survival mode
		for (int i=0; i<3; i++) {
			for (int m=0; m<surdata [i].enemyatt.Count; m++) {
				for (int n=0; n<DataAttribute.Count; n++) {
					if (surdata [i].enemyatt [m] != -1) {
						if (surdata [i].enemyatt [m] == DataAttribute [n].ID) {
							surdata [i].enemyatt [m] = n;
							break;
						} else if (n == (DataAttribute.Count - 1)) {
							Debug.Log ("sur "+ i+": wave:" + m + "  not found att!");
							Debug.Log ("can not find id:sur.enemyatt - att");
						}
					}
				}
			}
		}
	}
	public void join_ffa_att () {
		//free for all mode
		for (int i=0; i<3; i++) {
			for (int j=0; j<DataAttribute.Count; j++) {
				if (ffadata [i].planeatt != -1) {
					if (ffadata [i].planeatt == DataAttribute [j].ID) {
						ffadata [i].planeatt = j;
						break;
					} else if (j == (DataAttribute.Count - 1)) {
						Debug.Log ("ffa "+ i+"  not found att!");
						Debug.Log ("can not find id:ffa.planeatt - att");
					}
				}
			}
		}
	}
	/// <summary>
	/// For each entry, joins the plane attribute, then each building and each ship attribute, all
	/// against DataAttribute.
	/// </summary>
	public void join_dtb_att () {
		//defend the base
		for (int k=0; k<3; k++) {
			for (int j=0; j<DataAttribute.Count; j++) {
				if (dtbdata [k].planeatt != -1) {
					if (dtbdata [k].planeatt == DataAttribute [j].ID) {
						dtbdata [k].planeatt = j;
						break;
					} else if (j == (DataAttribute.Count - 1)) {
						Debug.Log ("dtb " + k+": plane not found att!");
						Debug.Log ("can not find id:dtb.planeatt-attribute");
					}
				}
			}
			for (int m=0; m<dtbdata[k].buildatt.Count; m++) {
				for (int i=0; i<DataAttribute.Count; i++) {
					if (dtbdata [k].buildatt [m] != -1) {
						if (dtbdata [k].buildatt [m] == DataAttribute [i].ID) {
							dtbdata [k].buildatt [m] = i;
							break;
						} else if (i == (DataAttribute.Count - 1)) {
							Debug.Log ("dtb " + k+": build:" + m + "  not found att!");
							Debug.Log ("can not find id: dtb.build - att");
						}
					}
				}
			}
			for (int m=0; m<dtbdata[k].shipatt.Count; m++) {
				for (int i=0; i<DataAttribute.Count; i++) {
					if (dtbdata [k].shipatt [m] != -1) {
						if (dtbdata [k].shipatt [m] == DataAttribute [i].ID) {
							dtbdata [k].shipatt [m] = i;
							break;
						} else if (i == (DataAttribute.Count - 1)) {
							Debug.Log ("dtb " + k+": build:" + m + "  not found att!");
							Debug.Log ("can not find id: dtb.ship - att");
						}
					}
				}
			}
		}
	}
    //join function
    public void join_level_step()//level--type
	{
        // Every gamestepid of each level becomes a position in DataStep; -1 entries are skipped
        // before any search.
        for (int i = 0; i < DataLevel.Count; i++)
        {
				for (int m = 0; m < DataLevel [i].gamestepid.Count; m++) {
					if (DataLevel [i].gamestepid [m] != -1) {
						for (int j = 0; j < DataStep.Count; j++)
						{
							if (DataLevel[i].gamestepid[m] == DataStep[j].ID)
							{
							
								DataLevel [i].gamestepid [m] = j;
								break;
							
							} else if (j == (DataStep.Count - 1)) {
								Debug.Log (" can not find the ID:level--step");
							}
						}
					}
				}
        }
	}
	public void join_step_npc()//step--npc
	{
		// Starts null. Each missing enemy or friend reference appends one line, and the whole list
		// is printed once at the end.
		debuglog= null;
        for (int i = 0; i < DataStep.Count; i++)
        {
				for (int m=0; m<DataStep[i].enemy_id_num.Count; m++) {
					for (int j = 0; j < DataNPC.Count; j++)
					{

						if (DataStep[i].enemy_id_num[m].ID != -1) {
							if (DataStep [i].enemy_id_num [m].ID == DataNPC [j].ID) {
				
								DataStep [i].enemy_id_num [m].ID = j;
								break;
				
							} else if (j == (DataNPC.Count - 1)) {
								// m + 1 reports the 1-based entry number within the step, next to
								// the step's own ID.
								debuglog+=DataStep[i].ID+": enemy  "+(m+1)+"\n";
								Debug.Log (DataStep[i].ID+": enemy  "+(m+1));
								Debug.Log (" can not find id: step_enemy_id--npc");
							}
						}
						
					}
				}
				for (int n=0; n<DataStep[i].fri_id_num.Count; n++) {
					for (int j = 0; j < DataNPC.Count; j++)
					{	

						if (DataStep [i].fri_id_num [n].ID != -1) {
							if (DataStep [i].fri_id_num [n].ID == DataNPC [j].ID) {
				
								DataStep [i].fri_id_num [n].ID = j;
								break;
				
							} else if (j == (DataNPC.Count - 1)) {
								debuglog+=DataStep[i].ID+": fri  "+(n+1)+"\n";
								Debug.Log (DataStep[i].ID+": fri  "+(n+1));
								Debug.Log (" can not find id: step_fri_id--npc");
							}
						}
					}
				}
        }
		print (debuglog);
	}
	public void join_npc_att()//npc--att
	{
        // Each NPC's attribute_id becomes a position in DataAttribute; a miss logs a message and
        // keeps the ID.
        for (int i = 0; i < DataNPC.Count; i++)
        {
				for (int j = 0; j < DataAttribute.Count; j++) {
					if (DataNPC [i].attribute_id != -1) {
						if (DataNPC [i].attribute_id == DataAttribute [j].ID) {
				
							DataNPC [i].attribute_id = j;
							break;
				
						} else if (j == (DataAttribute.Count - 1)) {
							Debug.Log ("can not find id:npc_att--attribute");
						}
					}
				}
        }
	}
	public void join_level_star()//level--star
	{
        // starid entries map to DataLevelstar positions the same way gamestepid maps to DataStep.
        for (int i = 0; i < DataLevel.Count; i++)
        {
				for (int m=0; m<DataLevel[i].starid.Count; m++) {
					if (DataLevel [i].starid [m] != -1) {
						for (int j = 0; j < DataLevelstar.Count; j++) {
							if (DataLevel [i].starid [m] == DataLevelstar [j].ID) {				
								DataLevel [i].starid [m] = j;
								break;				
							} else if (j == (DataLevelstar.Count - 1)) {
								Debug.Log (" can not find the ID:level--star");
							}
						}
					}
			}
        }
	}
	//获取炮筒数据
	public PieceData Getpiece(int id){
				// Ids at or past piecedata.Count print a message and return null, so callers must
				// check the result.
				if (id < piecedata.Count) {
						return piecedata [id];
			
				} else {
						print ("not found piece!");
			
						return null;
				}
	}

    void OnDestroy()
    {
        // Clears the shared reference only when this object is the registered one, so destroying a
        // duplicate does not unset it.
        if (instance == this)
            instance = null;
    }
}
