/*
 * Shows a splash screen and then opens the main screen. Start keeps the display awake, turns off
 * multi-touch, flags loading, and creates the persistent side sprites if they are missing. It then
 * fades the blur sprite out over one second and parks it off-screen. After three seconds it brings
 * the sprite back and fades it opaque. Once that fade ends, it clears the loading flag and loads
 * "Main - Screen".
 */
using UnityEngine;
using System.Collections;

public class Logo_script : MonoBehaviour {

	public UIButtonMaxi blur;

	private exSprite addLeft;
	private exSprite addRight;
	
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Input.multiTouchEnabled = false;

		SaveValue.Instance.IsLoading = true;

		if (SaveValue.Instance.FULLSCREEEN) {
			Screen.fullScreen = true;	
		}

    	// If either sprite is missing, both are created again. The names given here are what this
    	// check and the loading scene use to find them.
    	if (GameObject.Find ("addLeft") == null || GameObject.Find ("addRight") == null) {
			addLeft = (exSprite) Instantiate(Resources.Load("Main/addLeft", typeof(exSprite)));
			addRight = (exSprite) Instantiate(Resources.Load("Main/addRight", typeof(exSprite)));

			addLeft.gameObject.name = "addLeft";
			addRight.gameObject.name = "addRight";

			DontDestroyOnLoad(addLeft);
			DontDestroyOnLoad(addRight);
		}

		getStarted();
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    private void getStarted()
    {
		FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 1, 0, null, focusToScreen);
    }

    private void focusToScreen(EZAnimation anim)
    {
		blur.transform.position = new Vector3(-3000,0,500);
		nextScreen();
    }

    private void nextScreen()
    {
        if (this != null)
        {
            StartCoroutine(delayNextScreen());
        }
    }

    private IEnumerator delayNextScreen()
    {
        yield return new WaitForSeconds(3);

		// Moves the sprite back into view so that the fade to opaque covers the screen.
		blur.transform.position = new Vector3(0,0,500);
		FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,1), EZAnimation.linear, 1, 0, null, toMainScreen);
    }
    
    private void toMainScreen(EZAnimation anim)
    {
		SaveValue.Instance.IsLoading = false;
    	// The main screen compares this name with scene names to choose how it opens.
    	GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		Application.LoadLevel("Main - Screen");
    }
}
