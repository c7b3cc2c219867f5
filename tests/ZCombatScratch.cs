using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ZCombatScratch : Harness
	{
		[Fact]
		public void CombatScratch()
		{
			if (!File.Exists("/tmp/combat/cmds.txt")) return;
			PlayerPrefs.SetInt("gamefirst", 0);
			PlayerPrefs.SetInt("menufirst", 0);
			PlayerPrefs.SetInt("curlevel", 47);
			PlayerPrefs.Save();
			Start();
			var sw = new StringWriter();
			foreach (string line in File.ReadAllLines("/tmp/combat/cmds.txt"))
			{
				if (line.StartsWith("GO "))
				{
					string[] a = line.Split(' ');
					GlobalInf.gamemode = a[1] == "level" ? TASKMODE.level : TASKMODE.chanllenge;
					if (a[1] == "level") GlobalInf.CurrentLevel = int.Parse(a[2]); else { GlobalInf.chanllengeid = int.Parse(a[2]); GlobalInf.chanllenge_mode = int.Parse(a[3]); }
					GlobalInf.CurPlayerAtt = new PlayerAtt();
					GlobalInf.CurPlayerAtt.curheal.maxhp = 1000; GlobalInf.CurPlayerAtt.curheal.def = 10;
					var w = GlobalInf.CurPlayerAtt.curweapon;
					w.machgun = 20; w.machgun_pen = 10; w.machgun_max = 60; w.machgun_fill_time = 6; w.missile = 300; w.missile_pen = 20; w.missile_max = 2; w.missile_fill_time = 8;
					w.missile_duo = 150; w.missile_duo_pen = 15; w.missile_duo_max = 6; w.missile_duo_fill_time = 12; w.youdaodan = 2;
					GlobalInf.gameover = false;
					MidLoading.loadlevel = 3;
					Application.LoadLevel(2);
					continue;
				}
				if (line.StartsWith("POS"))
				{
					sw.WriteLine(line + " t=" + Time.time + " task=" + (TasksController.instance?.CurTask?.GetType().Name) + " player=" + plane_smothfollow.instance?.plane_body.position + " hp=" + plane_smothfollow.instance?.PlayerHealth.CurrentHP + " died=" + plane_smothfollow.instance?.isdied + " curAI=" + plane_smothfollow.instance?.curAI?.TypeIndex + " kills=" + plane_smothfollow.instance?.fightinfo.killnum_plane);
					if (AIPool.instance != null) foreach (var ai in AIPool.instance.ailist) sw.WriteLine("  ai" + ai.TypeIndex + " " + ai.name + " act=" + ai.gameObject.activeSelf + " die=" + ai.isdie + " hp=" + ai.health_con.CurrentHP + " pos=" + ai.transform.position + " tgt=" + (ai.targetTrans == null ? "-" : ai.targetTrans.name) + " st=" + (ai is AI_plane p ? p.CurAIState.ToString() : "") + " k=" + ai.fightinfo.killnum_plane + "/" + ai.fightinfo.diednum + " scr=" + plane_smothfollow.instance.mainCam.WorldToScreenPoint(ai.transform.position) + " n=" + plane_smothfollow.instance.curAIList.Count + " fwd=" + plane_smothfollow.instance.plane_body.forward + " screen=" + Screen.width + "x" + Screen.height);
					if (FriendPool.instance != null) foreach (var ai in FriendPool.instance.frilist) sw.WriteLine("  fri" + ai.TypeIndex + " " + ai.name + " act=" + ai.gameObject.activeSelf + " die=" + ai.isdie + " hp=" + ai.health_con.CurrentHP + " pos=" + ai.transform.position + " tgt=" + (ai.targetTra == null ? "-" : ai.targetTra.name) + " k=" + ai.fightinfo.killnum_plane + "/" + ai.fightinfo.diednum);
					continue;
				}
				Run(line);
			}
			File.WriteAllText("/tmp/combat/out.txt", sw + "\n----LOG----\n" + log);
		}
	}
}
