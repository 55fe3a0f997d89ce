/*
 * Handles the back button and fades the background sprite. In Update, state 0 hooks the delegate,
 * 100 waits for a click, 200 fades in, and 250 waits for the fade to end; if the click was Back,
 * it destroys the scroll manager and loads the main screen. The blend methods set animLabel and
 * start the fade at the end of the frame. Their callbacks clear isAnimating and unlock input,
 * which callers poll.
 */
using UnityEngine;
using System.Collections;

public class Katalog_UIMenu : MonoBehaviour {

	public AudioSource audioSFX;
	
	public UIButton background;
	public UIButton back;
	
	
	//animation blend alpha
	public bool isAnimating = false;
	private string animLabel = string.Empty;
	
	//backgroundBlendIn
	private float delayBlendIn = 0;
	/// <summary>
	/// The alpha the last fade ended at; each new fade starts from it.
	/// </summary>
	private float curAlphaBlend = 1;

	//backgroundBlendOut
	private float delayBlendOut = 0;

	//backgroundBlendIn & backgroundBlendOut
	private float alphaBlended = 0;
	
	private UIButton buttonSelected;
	private int urut = 0;
	
	// Use this for initialization
	void Start () {
	}
	
	void init()
	{
		back.SetValueChangedDelegate(klikEvent);
	}
	
	// Update is called once per frame
	void Update () {
		switch( urut )
		{
		case 0:
			init();
			urut = 100;
			break;
		case 200:
			backgroundBlendIn(0.3f, 1);
			urut = 250;
			break;
		case 250:
			if(!isAnimating)
			{
				if( buttonSelected.name == "Back" )
				{
                    // The scroll manager is destroyed before the level change.
                    Destroy(GameObject.Find("Maximize_Katalog/ScrollManager"));
					Resources.UnloadUnusedAssets();
					Application.LoadLevel("Main - Screen");
				}
				urut = -1;
			}
			break;
		}
	}
	
	void klikEvent( IUIObject obj )
	{
		// Clicks count only in state 100, so clicks during a fade are ignored.
		if( urut == 100)
		{
			if( SaveValue.Instance.SOUND)
			{
				audioSFX.Play();
			}
			
			buttonSelected = obj.gameObject.GetComponent<UIButton>();
			urut = 200;
		}
	}
	
//animation blend alpha:
	
	public void backgroundBlendIn()
	{
		backgroundBlendIn(0.5f, 1);
	}
	public void backgroundBlendIn(float delay, float alpha)
	{
		delayBlendIn = delay;
		alphaBlended = alpha;
		
		background.Hide(false);
		// Starts from the last alpha reached, so after a blend out the fade runs from 0 to alpha.
		background.Color = new Color(1,1,1, curAlphaBlend);
		animLabel = "backgroundBlendIn";
		// Input stays locked until backgroundBlendInSelesai unlocks it.
		UIManager.instance.LockInput();
		isAnimating = true;
		
		StartCoroutine(waitForEndOfFrame());
	}
	
	void backgroundBlendInSelesai(EZAnimation anim)
	{
		curAlphaBlend = alphaBlended;
		isAnimating = false;
		UIManager.instance.UnlockInput();
	}
	
	public void backgroundBlendOut()
	{
		backgroundBlendOut(0.5f);
	}
	public void backgroundBlendOut(float delay)
	{
		delayBlendOut = delay;
		
		animLabel = "backgroundBlendOut";
		isAnimating = true;
		UIManager.instance.LockInput();
		
		StartCoroutine(waitForEndOfFrame());
	}
	
	void backgroundBlendOutSelesai(EZAnimation anim)
	{
		curAlphaBlend = 0;
		background.Hide(true);
		isAnimating = false;
		UIManager.instance.UnlockInput();
	}
	
	private IEnumerator waitForEndOfFrame()
	{
		yield return new WaitForEndOfFrame();
		// animLabel, set by the caller just before this, picks which fade starts.
		if(animLabel == "backgroundBlendIn")
		{
			FadeSprite.Do(background, EZAnimation.ANIM_MODE.FromTo, new Color(1,1,1, curAlphaBlend), new Color(1,1,1, alphaBlended), EZAnimation.linear, delayBlendIn, 0, null, backgroundBlendInSelesai);
		}
		else if(animLabel == "backgroundBlendOut")
		{
			FadeSprite.Do(background, EZAnimation.ANIM_MODE.FromTo, new Color(1,1,1, curAlphaBlend), new Color(1,1,1, 0), EZAnimation.linear, delayBlendOut, 0, null, backgroundBlendOutSelesai);
		}
	}
}
