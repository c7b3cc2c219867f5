/*
 * Lists where a piece can be got and fills the way buttons in this order: levels whose drop list
 * has the piece with a positive gailv, then challenges 6 to 9 that reward it, then the box if the
 * piece's box entry has a positive gailv and its pieceflag is 0. Buttons beyond the ways found are
 * hidden. A click jumps to the way through AutoFexdui unless that level is not open yet.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 获得碎片 screen.
/// </summary>
public class GetPieceUI : MonoBehaviour
{
	public Piece_item pieceitem;
	public UILabel namelabel;
	public UIEventListener[] waybtn;	//获取途径, 点击跳转
	public UILabel[] waylabel;
	public UIEventListener closebtn;

	private GameObject uiobj;
	private int[] wayind;				//MenuUIController.AutoFexdui的参数: 关卡编号, 或-1到-4挑战, -5宝箱
	private int[] challind = { -4, -1, -2, -3 };	//挑战6-9
	private string[] challname = { "Survival", "Team Death Match", "Defend The Base", "Free For All" };

	void Start()
	{
		for (int i = 0; i < waybtn.Length; i++)
		{
			waybtn[i].onClick = OnClickwayBtn;
		}
		closebtn.onClick = OnClickcloseBtn;
	}

	public void enable(PieceData pd)
	{
		if (uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj, true);
		MenuPlayerprefs.instance.readpiece();
		pieceitem.enable(pd, MenuPlayerprefs.instance.piecenum[pd.id]);
		namelabel.text = "\"" + pd.description + "\" piece";

		// Rebuilt on every enable, so a click uses the ways of the piece shown last.
		wayind = new int[waybtn.Length];
		int waynum = 0;
		// 掉落这个碎片的关卡
		List<level_info> levelinfo = MenuDataController.instance.levelinfo;
		for (int i = 0; i < levelinfo.Count && waynum < waybtn.Length; i++)
		{
			for (int j = 0; j < levelinfo[i].dropitem.Count; j++)
			{
				if (levelinfo[i].dropitem[j].dropid == pd.id && levelinfo[i].dropitem[j].gailv > 0)
				{
					wayind[waynum] = i;
					// Each level is listed at most once; level index 8 shows as "Level 2-3".
					waylabel[waynum].text = "Level " + (i / 6 + 1) + "-" + (i % 6 + 1);
					waynum++;
					break;
				}
			}
		}
		// 奖励这个碎片的挑战
		for (int i = 0; i < 4 && waynum < waybtn.Length; i++)
		{
			// GetChallengePiece takes the challenge id, so i = 0 asks for challenge 6 and maps to
			// way -4.
			List<PieceData> challpiece = MenuDataController.instance.GetChallengePiece(i + 6);
			for (int j = 0; j < challpiece.Count; j++)
			{
				if (challpiece[j].id == pd.id)
				{
					wayind[waynum] = challind[i];
					waylabel[waynum].text = challname[i];
					waynum++;
					break;
				}
			}
		}
		// 宝箱
		List<BoxData> boxdata = MenuDataController.instance.Getboxdata();
		MenuPlayerprefs.instance.readbox();
		// Piece p reads box entry p + 3.
		if (waynum < waybtn.Length && boxdata[pd.id + 3].gailv > 0 && MenuPlayerprefs.instance.pieceflag[pd.id] == 0)
		{
			wayind[waynum] = -5;
			waylabel[waynum].text = "Box";
			waynum++;
		}
		for (int i = 0; i < waybtn.Length; i++)
		{
			NGUITools.SetActive(waybtn[i].gameObject, i < waynum);
		}
	}

	public void OnClickwayBtn(GameObject btn)
	{
		for (int i = 0; i < waybtn.Length; i++)
		{
			if (waybtn[i].gameObject == btn)
			{
				// 未开启的关卡不能跳转
				if (wayind[i] > MenuPlayerprefs.instance.curgamelevel)
				{
					MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
					MenuUIController.instance.enable_hitinfoui(hitinfoid.levellock);
				}
				else
				{
					MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
					MenuUIController.instance.AutoFexdui(wayind[i]);
				}
				break;
			}
		}
	}

	public void OnClickcloseBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		disable();
	}

	public void disable()
	{
		NGUITools.SetActive(uiobj, false);
		MenuBackController.instance.BackMenuUIstate();
	}
}
