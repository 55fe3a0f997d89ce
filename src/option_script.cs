/*
 * Builds the options screen by loading a background, buttons and two sliders from Resources,
 * wiring each control to a handler and seeding toggles and sliders from SaveValue. The back,
 * reset, credit and achievement buttons clear their click delegate, play a press animation, then
 * change scene once that animation completes, so further clicks during it are ignored. The music
 * and sound buttons flip between frame 0 (on) and frame 2 (off), store the flag, save, and accept
 * clicks again only after their animation ends. The slider callbacks write the new volume into
 * SaveValue and save on every call.
 */
using UnityEngine;
using System.Collections;

public class option_script : MonoBehaviour {

	private exSprite optionBG;
	
	//button
	private UIButtonMaxi back;
	
	private UIButtonMaxi progress;
	private UIButtonMaxi credit;
	private UIButtonMaxi ach;
	
	private UIButtonMaxi music;
	private UIButtonMaxi sound;
	
	private UIButton warning;

	//slidebar
	private UISlider musicBar;
	private UISlider sfxBar;

	void Start () {
		CustomCursor.HideCursor(false);
		
		getReady();
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	private void getReady(){
		optionBG = Instantiate(Resources.Load("option/Option-BG", typeof(exSprite)), new Vector3(0, 0, 900), Quaternion.identity) as exSprite;
		// The back button gets no click handler here; delayDelegate attaches it two end-of-frame
		// waits later.
		back = Instantiate(Resources.Load("option/back", typeof(UIButtonMaxi)), new Vector3(-400, 300, 850), Quaternion.identity) as UIButtonMaxi;
		
		// Reset, credit, achievement, music and sound buttons spawn at z 1000 and are moved to z
		// 850 by delayDisplay; the background, back button, warning and sfx slider keep their
		// spawn depth.
		progress = Instantiate(Resources.Load("option/reset", typeof(UIButtonMaxi)), new Vector3(0, -60, 1000), Quaternion.identity) as UIButtonMaxi;
		progress.SetValueChangedDelegate(klikReset);
		credit = Instantiate(Resources.Load("option/credit", typeof(UIButtonMaxi)), new Vector3(0, -160, 1000), Quaternion.identity) as UIButtonMaxi;
		credit.SetValueChangedDelegate(klikCredit);
		ach = Instantiate(Resources.Load("option/achievement", typeof(UIButtonMaxi)), new Vector3(0, 40, 1000), Quaternion.identity) as UIButtonMaxi;
		ach.SetValueChangedDelegate(klikAch);
		
		// The warning marker exists only when a new achievement is flagged; otherwise the field
		// stays null.
		if(SaveValue.Instance.GotNewAch){
			warning = Instantiate(Resources.Load("option/gotNew", typeof(UIButton)), new Vector3(170, 70, 800), Quaternion.identity) as UIButton;
		}
		
		music = Instantiate(Resources.Load("option/music", typeof(UIButtonMaxi)), new Vector3(-150, 230, 1000), Quaternion.identity) as UIButtonMaxi;
		music.SetValueChangedDelegate(setMusic);
		// No position is passed, so the music slider keeps the prefab's own placement, unlike
		// sfxBar below.
		musicBar = Instantiate (Resources.Load ("option/slideBar", typeof(UISlider))) as UISlider;
		musicBar.scriptWithMethodToInvoke = this.gameObject.GetComponent<MonoBehaviour>();
		// The handler is given as a string, so it must match the name checkMusicBar exactly.
		musicBar.methodToInvoke = "checkMusicBar";
		musicBar.Value = SaveValue.Instance.MusicVolume;
		musicBar.defaultValue = SaveValue.Instance.MusicVolume;
		// Frame 2 is the "off" look; setMusic reads the current frame to decide which way to
		// toggle.
		if(!SaveValue.Instance.MUSIC){
			music.gotoAndStop(2);
		}
		
		
		sound = Instantiate(Resources.Load("option/sound", typeof(UIButtonMaxi)), new Vector3(-150, 150, 1000), Quaternion.identity) as UIButtonMaxi;
		sound.SetValueChangedDelegate(setSound);
		sfxBar = Instantiate(Resources.Load ("option/slideBar", typeof(UISlider)), new Vector3(60, 150, 850), Quaternion.identity) as UISlider;
		sfxBar.scriptWithMethodToInvoke = this.gameObject.GetComponent<MonoBehaviour>();
		sfxBar.methodToInvoke = "checkSoundBar";
		sfxBar.Value = SaveValue.Instance.SoundVolume;
		sfxBar.defaultValue = SaveValue.Instance.SoundVolume;
		if(!SaveValue.Instance.SOUND){
			sound.gotoAndStop(2);
		}

		if(this != null){
			StartCoroutine(delayDisplay());
		}
	}
	
	/// <summary>
	/// Waits for the end of the frame, pulls the buttons to z 850, then chains delayDelegate for
	/// one more frame.
	/// </summary>
	private IEnumerator delayDisplay(){
		yield return new WaitForEndOfFrame();
		progress.transform.position = new Vector3(progress.transform.position.x, progress.transform.position.y, 850);
		credit.transform.position = new Vector3(credit.transform.position.x, credit.transform.position.y, 850);
		ach.transform.position = new Vector3(ach.transform.position.x, ach.transform.position.y, 850);
		music.transform.position = new Vector3(music.transform.position.x, music.transform.position.y, 850);
		sound.transform.position = new Vector3(sound.transform.position.x, sound.transform.position.y, 850);
		StartCoroutine(delayDelegate());
	}
	
	private IEnumerator delayDelegate(){
		yield return new WaitForEndOfFrame();
		back.SetValueChangedDelegate(klikBack);
	}
	
	/// <summary>
	/// Clearing the click delegate before the animation makes repeated clicks do nothing; delayBack
	/// runs when the animation finishes.
	/// </summary>
	private void klikBack(IUIObject obj){
		if(SaveValue.Instance.SOUND){
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}
		back.SetValueChangedDelegate(null);
		back.SetAnimCompleteDelegate(delayBack);
		back.playAnimCode(0);
	}
	
	private void delayBack(SpriteBase spr){
		back.SetAnimCompleteDelegate(null);
		CustomCursor.HideCursor(true);
		// Only the back path records the current level as SCENEBEFORE before switching scene.
		GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		GlobalInstance.Instance.ChangeScene("Main - Screen");

	}
	
	/// <summary>
	/// Same pattern as klikBack: silence further clicks, animate, then delayKlikReset changes
	/// scene.
	/// </summary>
	private void	klikReset(IUIObject obj){
		if(SaveValue.Instance.SOUND){
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}
		progress.SetValueChangedDelegate(null);
		progress.SetAnimCompleteDelegate(delayKlikReset);
		progress.playAnimCode(0);
	}
	
	private void delayKlikReset(SpriteBase spr){
		progress.SetAnimCompleteDelegate(null);
		CustomCursor.HideCursor(true);
		GlobalInstance.Instance.ChangeScene("GameProgress - Screen");
	}
	
	private void	klikCredit(IUIObject obj){
		if(SaveValue.Instance.SOUND){
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}
		credit.SetValueChangedDelegate(null);
		credit.SetAnimCompleteDelegate(delayCredit);
		credit.playAnimCode(0);
	}
	
	private void delayCredit(SpriteBase spr){
		credit.SetAnimCompleteDelegate(null);
		CustomCursor.HideCursor(true);
		GlobalInstance.Instance.ChangeScene("Credit - Screen");
	}
	
	private void	klikAch(IUIObject obj){
		if(SaveValue.Instance.SOUND){
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}
		ach.SetValueChangedDelegate(null);
		ach.SetAnimCompleteDelegate(delayAch);
		ach.playAnimCode(0);
	}
	
	private void delayAch(SpriteBase spr){
		ach.SetAnimCompleteDelegate(null);
		CustomCursor.HideCursor(true);
		GlobalInstance.Instance.ChangeScene("Achievement - Screen");
	}
	
	/// <summary>
	/// The handler removes itself and re-adds itself in waitAnimMusic, so clicks during the
	/// animation are ignored. If the frame is neither 0 nor 2, no branch runs, but the state is
	/// still saved.
	/// </summary>
	private void setMusic(IUIObject obj){
		music.RemoveValueChangedDelegate(setMusic);
		music.SetAnimCompleteDelegate(waitAnimMusic);
		if(music.GetCurrentFrame() == 0){
			music.playAnimCode(0);
			// Relies on a scene object named exactly "BGM-Main(Clone)" carrying an AudioSource.
			GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>().volume = 0;
			SaveValue.Instance.MUSIC = false;
			
		}else if(music.GetCurrentFrame() == 2){
			music.playAnimCode(1);
			// The stored volume is scaled down, for example 1.0 / 1.67 ≈ 0.60 and 0.5 / 1.67 ≈
			// 0.30.
			GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>().volume = SaveValue.Instance.MusicVolume / 1.67f;
			SaveValue.Instance.MUSIC = true;
		}
		
		SaveValue.Instance.saveToFile();
	}
	
	/// <summary>
	/// Mirrors setMusic but only toggles the flag; the click sounds check this flag before playing.
	/// </summary>
	private void setSound(IUIObject obj){
		sound.RemoveValueChangedDelegate(setSound);
		sound.SetAnimCompleteDelegate(waitAnimSound);
		if(sound.GetCurrentFrame() == 0){
			sound.playAnimCode(0);
			SaveValue.Instance.SOUND = false;
		}else if(sound.GetCurrentFrame() == 2){
			sound.playAnimCode(1);
			SaveValue.Instance.SOUND = true;
		}
		
		SaveValue.Instance.saveToFile();
	}
	
	/// <summary>
	/// Runs when the toggle animation ends and restores the click handler removed in setMusic.
	/// </summary>
	private void waitAnimMusic(SpriteBase spr){
		music.SetAnimCompleteDelegate(null);
		music.SetValueChangedDelegate(setMusic);
	}
	
	private void waitAnimSound(SpriteBase spr){
		sound.SetAnimCompleteDelegate(null);
		sound.SetValueChangedDelegate(setSound);
	}
	
	/// <summary>
	/// While music is off, the new volume is only stored; setMusic applies it when music is turned
	/// back on.
	/// </summary>
	private void checkMusicBar(){
		if(SaveValue.Instance.MUSIC){
			GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>().volume = musicBar.Value / 1.67f;
		}
		SaveValue.Instance.MusicVolume = musicBar.Value;
		SaveValue.Instance.saveToFile();
	}
	
	/// <summary>
	/// Only stores the effect volume; no audio source is changed here.
	/// </summary>
	private void checkSoundBar(){
		SaveValue.Instance.SoundVolume = sfxBar.Value;
		SaveValue.Instance.saveToFile();
	}
}
