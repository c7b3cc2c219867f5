/*
 * Plays, stops, pauses and resumes game audio through AudioSources assigned in the inspector. play
 * picks a source by AudioType, usually skipping it if it is already playing, and records looping
 * sources in a music list or a sound list so that the volume and on/off methods can reach them
 * later. pauseSounds flags which of the three willPauseAudioList sources to hold, and resumeSounds
 * replays them; the warning and gun sources get their own handling. GlobalInf.ismusic and
 * GlobalInf.issfx gate playback, and sound effects also get a distance-based volume.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioController : MonoInstance<AudioController>
{
	/// <summary>
	/// Size of willPauseAudioList and isAudioPlayingList; the pause, resume and isAudioPause loops
	/// run to this count, so it must match the slots filled in initAudioList.
	/// </summary>
	private const int WILL_PAUSE_AUDIO_COUNT = 3;
	
	public AudioSource menubg;
	public AudioSource gamebg;
	
	public AudioSource FighterEngine;
	
	public AudioSource uibtn;
	public AudioSource uibtn1;
	public AudioSource uipophit;
	public AudioSource uibuy;
	public AudioSource uigetmoney;
	public AudioSource uigetdiamond;
	public AudioSource uiequiped;
	public AudioSource gunshot;
	public AudioSource missileshot;
	
	/// <summary>
	/// BulletHit picks index Random.Range(0,3), which is 0 to 2, so this array needs at least three
	/// entries.
	/// </summary>
	public AudioSource[] bullethit;
	public AudioSource missilehit;
	
	public AudioSource uigameover_suc;
	public AudioSource uigameover_fail;
	public AudioSource[] uistar;
	/// <summary>
	/// Index into uistar, advanced on each UI_star play and wrapped modulo 3, so the sequence is 0,
	/// 1, 2, 0, ...
	/// </summary>
	private int curstar;
	
	//爆炸声
	public AudioSource playerexp;
	public AudioSource planeexp;
	public AudioSource shipexp;
	public AudioSource buildexp;
	public AudioSource warningsou;
	public AudioSource boxsou;
	
	/// <summary>
	/// Looping sources started through play: background cases go to the music list and other
	/// looping sources go to the sound list, each source held at most once.
	/// </summary>
	public List<AudioSource> currentLoopAudioList_Music = new List<AudioSource>();
	public List<AudioSource> currentLoopAudioList_Sound = new List<AudioSource>();
	
	/// <summary>
	/// Slot 0 is gamebg, slot 1 is menubg and slot 2 is FighterEngine; this array is indexed in
	/// parallel with isAudioPlayingList.
	/// </summary>
	public AudioSource[] willPauseAudioList;
	/// <summary>
	/// True for a slot that pauseSounds held; resumeSounds replays those slots, and isAudioPause
	/// uses the flag to make turnOnSound and turnOffSound skip them.
	/// </summary>
	public bool[] isAudioPlayingList;
	
	private int randomhit;
	
	/// <summary>
	/// Set when the warning sound was playing at pauseSounds time, so resumeSounds can start it
	/// again.
	/// </summary>
	bool iswarn;
	
	void Awake()
	{
		base.Awake();
		// Builds the pause arrays from the inspector sources; pauseSounds and resumeSounds index
		// them, so this has to run before either is called.
		initAudioList();
	}
	
	/// <summary>
	/// Only clears the loop lists; sources that are already playing keep playing.
	/// </summary>
	public void reset()
	{
		currentLoopAudioList_Music.Clear();
		currentLoopAudioList_Sound.Clear();
	}

	private void initAudioList()
	{
		willPauseAudioList = new AudioSource[WILL_PAUSE_AUDIO_COUNT];
		isAudioPlayingList = new bool[WILL_PAUSE_AUDIO_COUNT];
		
		willPauseAudioList[0] = gamebg;
		willPauseAudioList[1] = menubg;
		willPauseAudioList[2] = FighterEngine;
		
		for(int i=0;i<isAudioPlayingList.Length;i++)
		{
			isAudioPlayingList[i] = false;
		}
	}
	
	//播放音效，循环音效保存到列表
	public void play(AudioType audiotp, float dis = 0)
	{
		// Each case sets source only when it should play; isbg routes background sources to the
		// music list and the ismusic gate, while all other sources go through issfx and the
		// distance volume. The dis argument is ignored for background sources.
		bool bplay = false;
		AudioSource source = null;
		bool isbg = false;
		switch (audiotp) 
		{
		case AudioType.Menu_BG:
			
			if(!menubg.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = menubg;
				isbg = true;
			}
			break;
		case AudioType.Game_BG:
			
			if(!gamebg.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = gamebg;
				isbg = true;
			}
			
			break;
		case AudioType.Engine:
			
			if(!FighterEngine.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = FighterEngine;
				isbg = true;
			}
			
			break;
		case AudioType.UI_BTN:
			
			if(!uibtn.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = uibtn;
			}
			
			break;
		case AudioType.UI_BTN1:
			
			if(!uibtn1.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = uibtn1;
			}
			
			break;
		case AudioType.UI_pophit:
			
			if(!uipophit.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = uipophit;
			}
			
			break;
		case AudioType.UI_BUY:
			
			// There is no isPlaying check here, so a buy sound that is already playing starts
			// again.
			bplay = true;
			source = uibuy;
			
			break;
		case AudioType.UI_getmoney:
			
			if(!uigetmoney.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = uigetmoney;
			}
			
			break;
		case AudioType.UI_getdiamond:
			
			if(!uigetdiamond.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = uigetdiamond;
			}
			
			break;
		case AudioType.UI_equiped:
			
			if(!uiequiped.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = uiequiped;
			}
			
			break;
		case AudioType.Gun:
			
			if(!gunshot.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = gunshot;
			}
			
			break;
		case AudioType.Missile:
			
			// A missile shot that is still playing is stopped first, so each launch restarts the
			// clip.
			if(missileshot.isPlaying)
			{
				missileshot.Stop();
			}
			
			bplay = true;
			source = missileshot;
			
			break;
		case AudioType.BulletHit:
			randomhit = Random.Range(0,3);
			// The distance is forced to 1320, which gives a volume of 1 - 320/800*0.5 = 0.8 for
			// every bullet hit.
			dis = 1320;
			
			if(!bullethit[randomhit].isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = bullethit[randomhit];
			}
			 
			
			break;
		case AudioType.MissileHit:
			
			if(!missilehit.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = missilehit;
			}
			
			break;
		case AudioType.UI_gameover_suc:
			
			if(!uigameover_suc.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = uigameover_suc;
			}
			
			break;
		case AudioType.UI_gameover_fail:
			
			if(!uigameover_fail.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = uigameover_fail;
			}
			
			break;
		case AudioType.UI_star:
			
			// The three star sources are used in turn, so stars awarded in quick succession can
			// overlap instead of cutting each other off.
			bplay = true;
			source = uistar[curstar];
			curstar++;
			curstar%=3;
			
			break;
		case AudioType.playerExplosion:
			
			if(!playerexp.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = playerexp;
			}
		
			break;
		case AudioType.planeExplosion:
			
			// Plane explosions are also suppressed once GlobalInf.gameover is set.
			if(!planeexp.isPlaying && !GlobalInf.gameover) //音效不存在的情况下
			{
				bplay = true;
				source = planeexp;
			}
			
			break;
		case AudioType.ShipExplosion:
			
			if(!shipexp.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = shipexp;
			}
			
			break;
			
		case AudioType.BuildExplosion:
			
			if(!buildexp.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = buildexp;
			}
			
			break;
		case AudioType.warning:
			
			if(!warningsou.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = warningsou;
			}
			
			break;
			
		case AudioType.openbox:
			
			if(!boxsou.isPlaying) //音效不存在的情况下
			{
				bplay = true;
				source = boxsou;
			}
			
			break;
		}
		
		if(bplay && source!=null)
		{
			// A looping source is registered even when its music or sfx switch is off, so
			// turnOnMusic or turnOnSound can start it later.
			if(source.loop) // 循环播放的音效
			{
				addToLooplist(source, isbg);
			}
			
			if(isbg) //如果是背景音乐
			{
				if(GlobalInf.ismusic)
				{
					source.Play();
				}
			}
			else // 不是背景音乐
			{
				if(GlobalInf.issfx)
				{
					// The volume comes from getaudio_volume; any dis above 1800 gives 0, which
					// falls below the 0.01 threshold, so nothing is played.
					source.volume = getaudio_volume( dis);
					
					if(source.volume<0.01f)
					{
						
					}
					else
					{
						source.Play();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Piecewise volume by distance: below 1000 it is 1, from 1000 to 1800 it falls linearly from 1
	/// to 0.5, and above 1800 it is 0. For example, dis 1400 gives 1 - 400/800*0.5 = 0.75, and
	/// exactly 1800 still gives 0.5.
	/// </summary>
	public float getaudio_volume(float dis)
	{
		
		if(dis>1800)
		{
		return 0;
		}
		else if(dis<1000)
		{
			return 1f;
		}
		else
		{
			//  从1到0.5
			return 1f-(dis-1000)/800*0.5f;
			
		}

		
	}
	
	/// <summary>
	/// Only Menu_BG, Game_BG, Engine, Gun and warning are handled, and any other type does nothing.
	/// The two background tracks are stopped and removed from the music list unconditionally; the
	/// rest are stopped and removed from their list only if they are playing.
	/// </summary>
	public void stop(AudioType soundType)
	{
		AudioSource source = null;
		bool isbackground = false;
		
		switch (soundType) 
		{
		case AudioType.Menu_BG:
			menubg.Stop();
			source = menubg;
			isbackground = true;
			break;
		case AudioType.Game_BG:
			gamebg.Stop();
			source = gamebg;
			isbackground = true;
			break;
		case AudioType.Engine:
			if(FighterEngine.isPlaying)
			{
				FighterEngine.Stop();
				source = FighterEngine;
				isbackground = true;
			}
			
			break;
		case AudioType.Gun:
			if(gunshot.isPlaying)
			{
				gunshot.Stop();
				source = gunshot;
				
			}
			break;
			
		case AudioType.warning:
			if(warningsou.isPlaying)
			{
				warningsou.Stop();
				source = warningsou;
				
			}
			break;
		}
		
		if(source!=null)
		{
			removeFromLoopList(source, isbackground);
		}
		
		
	}
	
	/// <summary>
	/// Stop current bg audio and remove from loop audio list.
	/// </summary>
	public void stopAll()
	{
		//stop bgm
		if(gamebg!=null)
			gamebg.Stop();
		
		// Only gamebg is stopped here; once both lists are cleared, any other source that is still
		// playing is no longer reached by the volume and on/off methods.
		currentLoopAudioList_Music.Clear();
		currentLoopAudioList_Sound.Clear();
	}
	
	/// <summary>
	/// Stops the engine, gun and warning sources if they are playing, and leaves the loop lists
	/// unchanged.
	/// </summary>
	public void stopgamemusic()
	{
		//stop bgm
		if(FighterEngine.isPlaying)
		FighterEngine.Stop();
		
		if(gunshot.isPlaying)
		gunshot.Stop();
		
		if(warningsou.isPlaying)
		warningsou.Stop();
		
	}

	/// <summary>
	/// Affects only the registered looping music sources; one-shot sources keep the volume play
	/// gave them.
	/// </summary>
	public void updateMusicVolume(float volum)
	{
		for(int i=0; i<currentLoopAudioList_Music.Count; i++)
		{
			currentLoopAudioList_Music[i].volume = volum;
		}
	}
	
	public void updateSoundVolume(float volum)
	{
		for(int i=0; i<currentLoopAudioList_Sound.Count; i++)
		{
			currentLoopAudioList_Sound[i].volume = volum;
		}
	}

	/// <summary>
	/// Stops every registered music source, and turnOnMusic calls Play on each one again; the list
	/// entries are kept so the sources can be restarted.
	/// </summary>
	public void turnOffMusic()
	{
		for(int i=0; i<currentLoopAudioList_Music.Count; i++)
		{
			currentLoopAudioList_Music[i].Stop();
		}
	}

    public void turnOnMusic()
    {
		for(int i=0; i<currentLoopAudioList_Music.Count; i++)
		{
			currentLoopAudioList_Music[i].Play();
		}
    }

	public void turnOffSound()
	{
		for(int i=0; i<currentLoopAudioList_Sound.Count; i++)
		{
			// Sources held by pauseSounds are left alone, so resumeSounds decides whether they
			// play again.
			if(!isAudioPause(currentLoopAudioList_Sound[i]))
			{
				currentLoopAudioList_Sound[i].Stop();
			}
		}
	}

	public void turnOnSound()
	{
		for(int i=0; i<currentLoopAudioList_Sound.Count; i++)
		{
			if(!isAudioPause(currentLoopAudioList_Sound[i]))
			{
				currentLoopAudioList_Sound[i].Play();
			}
		}
	}

    public void pauseSounds()
    {
		// Cleared on every pause so that a warning from an earlier pause is not replayed.
		iswarn = false;
		
		// A slot is flagged when its source is playing or is one of this scene's looping music
		// sources, so music switched on while paused starts again; resumeSounds replays the flagged
		// slots.
		for(int i=0; i<WILL_PAUSE_AUDIO_COUNT; i++)
		{
			isAudioPlayingList[i] = false;
			// A slot is flagged when its source exists and is either playing or registered as
			// looping music.
			if(willPauseAudioList[i]!=null && (willPauseAudioList[i].isPlaying || currentLoopAudioList_Music.Contains(willPauseAudioList[i])))
			{
					isAudioPlayingList[i] = true;
			}
				
		}

		// The slots are flagged first and paused afterwards; only flagged slots are paused.
		for(int i=0; i<WILL_PAUSE_AUDIO_COUNT; i++)
		{
			if(isAudioPlayingList[i])
			{
				willPauseAudioList[i].Pause();
			}
		}
		
		//悬停中的提示音
		if(warningsou!=null && warningsou.isPlaying)
		{
			iswarn = true;
			warningsou.Pause();
		}
		
		//Gun不能循环播放
		if(gunshot != null && gunshot.isPlaying)
		{
			// The gun is paused without setting any flag, so resumeSounds does not start it again.
			gunshot.Pause();
		}
    }
	
	
	
	public void resumeSounds()
	{
		// With music off, flagged non-looping slots are stopped, while flagged looping slots stay
		// paused; the warning is not replayed on this path.
		if(!GlobalInf.ismusic)  // close the bg music
		{
			for(int i=0; i<WILL_PAUSE_AUDIO_COUNT; i++)
			{
				//stop non-looping audio only
				if(isAudioPlayingList[i] && !willPauseAudioList[i].loop)
				{
					willPauseAudioList[i].Stop();
					
				}
			}
		}
		else
		{
			for(int i=0; i<WILL_PAUSE_AUDIO_COUNT; i++)
			{
				if(isAudioPlayingList[i])
				{
					// Each slot flagged at pause time is played again. The flags are not cleared
					// here, so they keep their values until the next pauseSounds call.
					willPauseAudioList[i].Play();
				}
			}
			
			// The warning is replayed only if it was playing when paused and sfx is on; this check
			// sits in the music-on branch.
			if(iswarn && GlobalInf.issfx && warningsou!=null)
				warningsou.Play();
		}
	}
	
	/// <summary>
	/// Returns the pause flag of the slot that holds this source, or false for any source not in
	/// willPauseAudioList.
	/// </summary>
	private bool isAudioPause(AudioSource audio)
	{
		for(int i=0; i<WILL_PAUSE_AUDIO_COUNT; i++)
		{
			if(willPauseAudioList[i] == audio)
			{
				//Check if isAudio Pause.
				return isAudioPlayingList[i];
			}
		}
		
		return false;
	}
	
	/**
	 * Save loop audio to list.
	 */
	private void addToLooplist(AudioSource audio, bool isMusic)
	{
		// The Contains checks keep repeated play calls from adding the same source twice.
		if(isMusic)
		{
			if(!currentLoopAudioList_Music.Contains(audio))
			{
				currentLoopAudioList_Music.Add(audio);
			}
		}
		else
		{
			if(!currentLoopAudioList_Sound.Contains(audio))
			{
				currentLoopAudioList_Sound.Add(audio);
			}
		}
	}
	
	/**
	 * Remove audio from loop list.
	 */
	private void removeFromLoopList(AudioSource audio, bool isMusic)
	{
		// Remove does nothing when the source is not in the list.
		if(isMusic)
		{
			currentLoopAudioList_Music.Remove(audio);
		}
		else
		{
			currentLoopAudioList_Sound.Remove(audio);
		}
	}
	
	 /// <summary>
	 /// Eases the engine pitch toward ratio + 0.1 by a fraction deltaTime per call. For example,
	 /// pitch 1.0, ratio 1.0 and deltaTime 0.02 give 1.0 + (1.1 - 1.0) * 0.02 = 1.002.
	 /// </summary>
	 public void setpitch(float ratio)
	 {
		if(FighterEngine.isPlaying)
		{
			FighterEngine.pitch = Mathf.Lerp(FighterEngine.pitch,ratio+0.1f,Time.deltaTime*1);
		}
		
	 }
	 
	 /// <summary>
	 /// Same easing as setpitch, toward a fixed pitch of 1.6, and only while the engine is playing.
	 /// </summary>
	 public void setpitch_acc()
	 {
		 if(FighterEngine.isPlaying)
		{
		 FighterEngine.pitch = Mathf.Lerp(FighterEngine.pitch,1.6f,Time.deltaTime*1);
		}
	 }
	 
	 /// <summary>
	 /// Same easing toward a fixed pitch of 1.1, and only while the engine is playing.
	 /// </summary>
	 public void setpitch_dec()
	 {
		 if(FighterEngine.isPlaying)
		{
		 FighterEngine.pitch = Mathf.Lerp(FighterEngine.pitch,1.1f,Time.deltaTime*1);
		}
	 }
}
