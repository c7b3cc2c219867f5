using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BattleScratch : Harness
	{
		[Fact]
		public void Scratch()
		{
			var sw = new StringWriter();
			string[] lines = File.ReadAllLines("/tmp/battle/cmds.txt");
			int i = 0;
			PlayerPrefs.Reload();
			for (; i < lines.Length && lines[i].StartsWith("PREF "); i++)
				PlayerPrefs.SetInt(lines[i].Split(' ')[1], int.Parse(lines[i].Split(' ')[2]));
			PlayerPrefs.Save();
			Start();
			try {
			for (; i < lines.Length; i++)
			{
				string line = lines[i];
				if (line.StartsWith("LEVEL"))
				{
					GlobalInf.gamemode = TASKMODE.level;
					GlobalInf.CurrentLevel = int.Parse(line.Split(' ')[1]);
					GlobalInf.CurPlayerAtt = new PlayerAtt();
					GlobalInf.CurPlayerAtt.curheal.maxhp = 1000;
					GlobalInf.CurPlayerAtt.curweapon.machgun_max = 60;
					GlobalInf.gameover = false;
					MidLoading.loadlevel = 3;
					Application.LoadLevel(2);
					continue;
				}
				if (line.StartsWith("POS"))
				{
					var pm = PlaneMoveController.instance;
					sw.WriteLine(line + " t=" + Time.time + " pos=" + pm.m_transform.position + " rot=" + pm.m_transform.eulerAngles + " speed=" + pm.speed + " ground=" + groundtrigger.triggered + " task=" + (TasksController.instance.CurTask == null ? "null" : TasksController.instance.CurTask.GetType().Name) + " state=" + gamebackctl.instance.curstate + " ts=" + Time.timeScale);
					continue;
				}
				Run(line);
			}
			} finally {
			File.WriteAllText("/tmp/battle/out.txt", sw + "\n----LOG----\n" + log);
			}
		}
	}
}
