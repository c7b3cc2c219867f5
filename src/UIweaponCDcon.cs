/*
 * Tracks ammunition counts for four weapon types, refills three of them over time, and keeps their
 * labels and fill sprites current. initinfo must run first: it copies the maxima from a
 * player_weapon, derives a per-round refill interval, hides slots for missing weapons, and tells
 * UIController which missile types exist. Each frame, every refilled weapon whose rec field is
 * false waits a one-second delay, then gains one round each time its interval elapses. Every count
 * change goes through showweaponnum, which clamps to [0, max] and redraws.
 */
using UnityEngine;

public class UIweaponCDcon : MonoBehaviour {
    public bool recgun = false;
    public bool recmissile = false;
	//新加了一枚单导弹
	public bool recsinglemissile = false;
    public bool regunflag = false;
    public bool remissileflag = false;
	public bool recsinglemissileflag = false;
    private float gunintertime = 0.0f;
    private float missileintertime = 0.0f;
	private float singleintertime = 0.0f;
    private float recintertime = 1f;
	public int gun_max;
	public int missile_max;
	public int singlemissile_max;
	public int youdaodan_max;
    private float guntimelimit = 0.2f;
	private float missiletimelimit =2f;//多导弹
	private float singlemissiletimelimit = 2f;//单导弹
	
	public int cur_gun;
	public int cur_missile;
	public int cur_singlemissile;
	public int cur_youdaodan;
	private float guntime=0f;
	private float missiletime=0f;
	private float singlemissiletime =0f;
	public UILabel machinegunlabel;
	public UILabel missilelabel;
	public UILabel singlemissilelabel;
	public UILabel youdaodanlabel;
	public UISprite machinegunFillSprite;
	public UISprite missileFillSprite;
	public UISprite singlemissileFillSprite;
	public GameObject[] weaponobj;
	
	public void initinfo(player_weapon curatt)
	{
		gun_max=curatt.machgun_max;
		missile_max=curatt.missile_duo_max;
		singlemissile_max=curatt.missile_max;
		youdaodan_max=curatt.youdaodan;
		if(gun_max!=0)
		{
            // Per-round interval spreads the whole fill time over the capacity, e.g. 20 s over 10
            // rounds gives 2 s per round. With zero capacity the 0.2 s default is kept.
            guntimelimit = curatt.machgun_fill_time / gun_max;
		}
		if (singlemissile_max != 0)
		{
			UIController.instance.ishavesingle = true;
			// With zero single-missile capacity, the flag is cleared, weaponobj[0] is hidden and
			// the 2 s default interval stays.
			singlemissiletimelimit = curatt.missile_fill_time / singlemissile_max;
		}
		else 
		{
			UIController.instance.ishavesingle = false;
			NGUITools.SetActive(weaponobj[0],false);
		}
		if(missile_max!=0)
		{
            UIController.instance.ishavemultiple = true;
			missiletimelimit=curatt.missile_duo_fill_time/missile_max;
		}
		else
		{
            UIController.instance.ishavemultiple = false;
			NGUITools.SetActive(weaponobj[1],false);
		}
		if(curatt.youdaodan==0)
		{
			NGUITools.SetActive(weaponobj[2],false);
		}
		cur_gun=gun_max;
		cur_missile=missile_max;
		cur_singlemissile=singlemissile_max;
		cur_youdaodan=youdaodan_max;
		
		// An increment of 0 only clamps and redraws, so this paints the starting full counts for
		// types 1 to 4.
		for(int i=1;i<5;i++)
		{
			showweaponnum(i,0);
		}
	}
    /// <summary>
    /// Each refilled weapon has two phases. First, its flag is false while the delay timer reaches
    /// recintertime (1 s). Then the flag is true and one round is added each time its interval
    /// passes. Setting a rec field to true freezes that weapon's refill.
    /// </summary>
    void Update() {
        if (!recgun)
        {
			if (!regunflag)
			{
				gunintertime+=Time.deltaTime;
			    if (gunintertime >= recintertime)
				{
					regunflag=true;
					gunintertime = 0;
				}
			} 
			else 
			{
				guntime+=Time.deltaTime;
				// The timer is reset to 0 rather than reduced by the interval, so any overshoot
				// past the limit is dropped each round.
				if (guntime>guntimelimit)
				{
					showweaponnum(1,1);
                	guntime = 0;
				}
			}
        }
        if (!recmissile)
        {
			if (!remissileflag)
			{
				missileintertime+=Time.deltaTime;
           	 	if (missileintertime >= recintertime)
				{
					remissileflag=true;
					missileintertime = 0;
				}
			}
			else
			{
				missiletime+=Time.deltaTime;
			    if (missiletime > missiletimelimit) 
				{
				    showweaponnum(2,1);
                	missiletime = 0;
				}
			}
				
        }
		if (!recsinglemissile)
		{
		    if (!recsinglemissileflag)
			{
				singleintertime+=Time.deltaTime;
				if(singleintertime >= recintertime)
				{
					recsinglemissileflag=true;
					singleintertime = 0;
				}
			}
			else
			{
				singlemissiletime+=Time.deltaTime;
				if(singlemissiletime>singlemissiletimelimit)
				{
					showweaponnum(3,1);
					singlemissiletime = 0;
				}
			}
		}
    }
	
	/// <summary>
	/// Adds interval to the count for type 1 gun, 2 multiple missile, 3 single missile or 4
	/// youdaodan, then clamps to [0, max]. For types 1 to 3, both refill timers are reset, so the
	/// next round needs a full interval again.
	/// </summary>
	public void showweaponnum(int type,int interval)
	{
		switch(type)
		{
			case 1:
				cur_gun+=interval;
				if(cur_gun<0)
				{
					cur_gun=0;
				}
				if(cur_gun>gun_max)
				{
					cur_gun=gun_max;
				}
				machinegunlabel.text=""+cur_gun;
				machinegunFillSprite.fillAmount= (float)cur_gun/gun_max;
				// Reaching zero clears the matching plane_smothfollow firing flag. This method
				// never sets it back to true.
				if(cur_gun==0)
				{
					plane_smothfollow.instance.machinegunFlag=false;
				}
				guntime=0;
				gunintertime=0;
			break;
			
			case 2:
				cur_missile+=interval;
				if(cur_missile<0)
				{
					cur_missile=0;
				}
				if(cur_missile>missile_max)
				{
					cur_missile=missile_max;
				}
				missilelabel.text=""+cur_missile;
				missileFillSprite.fillAmount= (float)cur_missile/missile_max;
				if(cur_missile==0)
				{
					plane_smothfollow.instance.guidedmissileFlag=false;
				}
				missiletime=0;
				missileintertime=0;
			break;
			
			case 3:
				cur_singlemissile+=interval;
				if(cur_singlemissile<0)
				{
					cur_singlemissile=0;
				}
				if(cur_singlemissile>singlemissile_max)
				{
					cur_singlemissile=singlemissile_max;
				}
				singlemissilelabel.text=""+cur_singlemissile;
				singlemissileFillSprite.fillAmount = (float)cur_singlemissile/singlemissile_max;
				if(cur_singlemissile==0)
				{
					plane_smothfollow.instance.singlemissileFlag=false;
				}
				singlemissiletime=0f;
				singleintertime = 0;
				break;
			// Type 4 has no fill sprite and no refill timers, and its count never touches
			// plane_smothfollow.
			case 4:
				cur_youdaodan+=interval;
				if(cur_youdaodan<0)
				{
					cur_youdaodan=0;
				}
				if(cur_youdaodan>youdaodan_max)
				{
					cur_youdaodan=youdaodan_max;
				}
				
				youdaodanlabel.text=""+cur_youdaodan;
			break;
		}
	}
}
