/*
 * Shows one big level's star count out of 18 and whether each of its two boxes is claimed, and
 * claims a box on click once the stars are enough. Saved state lives in MenuPlayerprefs: showbox
 * reloads and draws it, and openbox checks and writes the claim, then adds the rewards and
 * redraws.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One big level (six levels) of the level list, with its two star boxes.
/// </summary>
public class biglevel : MonoBehaviour
{
	public int bigindex;			//大关卡序号 0-7
	public UILabel starlabel;		//本大关卡的星数
	public UIEventListener boxonebtn;
	public UIEventListener boxtwobtn;
	public UISprite boxoneflag;		//已领取标志
	public UISprite boxtwoflag;
	public int onestar = 9;			//领取宝箱需要的星数
	public int twostar = 18;
	public LevelBox levelbox;		//两个宝箱的奖励

	void Start()
	{
		boxonebtn.onClick = OnClickboxoneBtn;
		boxtwobtn.onClick = OnClickboxtwoBtn;
	}

	public void enable()
	{
		NGUITools.SetActive(gameObject, true);
		showbox();
	}

	public void disable()
	{
		NGUITools.SetActive(gameObject, false);
	}

	//宝箱记录: levelboxinfo[大关卡*2]为第一个宝箱, +1为第二个
	public void showbox()
	{
		MenuPlayerprefs.instance.readAllLevel();
		starlabel.text = MenuPlayerprefs.instance.getlevel_star(bigindex) + "/18";
		boxoneflag.enabled = MenuPlayerprefs.instance.levelboxinfo[bigindex * 2] == 1;
		boxtwoflag.enabled = MenuPlayerprefs.instance.levelboxinfo[bigindex * 2 + 1] == 1;
	}

	public void OnClickboxoneBtn(GameObject btn)
	{
		openbox(true);
	}

	public void OnClickboxtwoBtn(GameObject btn)
	{
		openbox(false);
	}

	//已领取或星数不够只弹提示
	public void openbox(bool isone)
	{
		// Big level 3 gives index 3*2+1 = 7 for its second box and 6 for its first.
		int index = bigindex * 2 + (isone ? 0 : 1);
		// The claimed check comes first and wins even when the stars would suffice; only an
		// unclaimed box with at least onestar (9) or twostar (18) stars is claimed.
		if (MenuPlayerprefs.instance.levelboxinfo[index] == 1)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
			MenuUIController.instance.enable_hitinfoui(hitinfoid.box_claim);
		}
		else if (MenuPlayerprefs.instance.getlevel_star(bigindex) < (isone ? onestar : twostar))
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
			MenuUIController.instance.enable_hitinfoui(hitinfoid.box_star);
		}
		else
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_getdiamond);
			// The claim is saved before showbox below rereads the saved state, so the claimed flag
			// appears at once.
			MenuPlayerprefs.instance.setlevelbox(index);
			List<RewardItem> items = isone ? levelbox.boxone : levelbox.boxtwo;
			for (int i = 0; i < items.Count; i++)
			{
				GetRewards.addreward(items[i].typeid, items[i].num);
			}
			showbox();
			MenuUIController.instance.enable_getreward(bigindex, isone);
		}
	}
}
