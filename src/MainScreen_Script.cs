using UnityEngine;

public class MainScreen_Script : MonoBehaviour {

	public bool		isAllowed					= false;

	private UIButton	facebook;
	private UIButton	twitter;
	private UIButton	google;

	private exSprite	mainBG;
	private exSprite	title;
	private exSprite	titleShadow;
	private exSprite	BG_Profile;
	private exSprite	BG_NewProfile;

	private UIButtonMaxi	play;
	private UIButtonMaxi	option;
	private UIButtonMaxi	more;
	private UIButtonMaxi	blur;
	private UIButton	exit;

	private UIButton	btnAcc;
	private UIButton	btnApply;
	private UIButton	btnCancelProfile;
	private UIButton	btnAdd;
	private UIButton	btnCancelNewProfile;

	private UIButtonMaxi[]	labelNama								= new UIButtonMaxi[5];
	private UIButton[]	btnDelete								= new UIButton[5];
	private UITextField	fieldNamaUser;
	private PackedSprite	labelAcc;

	private AudioSource	BGM_Main;

	private string	username;
	
    public  UIButtonMaxi    tombolNews;
    public  UIButton		newsUpdate;
    private bool		showNews;
    private bool		enableKlik = true;

	bool isPC()
	{
		return false;
	}
	
	bool isIOS()
	{
			#if UNITY_IPHONE
				return true;
			#else
				return false;
			#endif
	}
	
	void Start(){
		SaveValue.Instance.newGame();
		KatalogPrefab.showKatalog = false;

        if (isPC())
        {
			DontDestroyOnLoad(GameObject.Find("cursorObj"));
            CustomCursor.SetCurrentCursor(0);
        }
        else
        {
            CustomCursor.HideCursor(true);
		}

		if (GameObject.Find ("BGM-Main(Clone)") == null) {
			gameDataSaveLoad._DataLevel = null;

			if (!SaveValue.Instance.ACHIEVEMENT[SaveValue.Instance.IDAch[7]] && SaveValue.Instance.TIME_NOW == null) 
			{
				SaveValue.Instance.TIME_NOW = (GameObject) Instantiate (Resources.Load ("CountTime", typeof(GameObject)), new Vector3 (0, 0, 0), Quaternion.identity);
				DontDestroyOnLoad (SaveValue.Instance.TIME_NOW);
			}

			BGM_Main = (AudioSource)Instantiate (Resources.Load ("main/BGM-Main", typeof(AudioSource)), new Vector3 (0, 0, 0), Quaternion.identity);
			GlobalInstance.Instance.KLIKBUTTON = (AudioSource)Instantiate (Resources.Load ("klikButton", typeof(AudioSource)), new Vector3 (0, 0, 0), Quaternion.identity);

			BGM_Main.Play ();
			if (SaveValue.Instance.MUSIC) {
				BGM_Main.volume = SaveValue.Instance.MusicVolume/1.67f;
			} else {
				BGM_Main.volume = 0;
			}

			DontDestroyOnLoad (BGM_Main);
			DontDestroyOnLoad (GlobalInstance.Instance.KLIKBUTTON);
		}

		if (GlobalInstance.Instance.SCENEBEFORE == "PushTheBox - Game") {
			GlobalInstance.Instance.SCENEBEFORE = "";
			Destroy (GameObject.Find ("BGM-Game(Clone)"));
		}

		blur = (UIButtonMaxi) Instantiate (Resources.Load ("option/blur", typeof(UIButtonMaxi)), new Vector3 (0, 0, 500), Quaternion.identity);
	
        getReady();
	}

	void Update () {
		if (TipsDialog.isDestroy) {
			TipsDialog.isDestroy = false;
			FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 0.3f, 0, null, focusToScreen);
		}
	}

	void getReady()
	{
		if (isAllowed) {
			facebook = (UIButton) Instantiate (Resources.Load ("Main/facebook", typeof(UIButton)));
			facebook.name = "facebook";
			facebook.SetValueChangedDelegate (klikLink);

			twitter = (UIButton) Instantiate (Resources.Load ("Main/twitter", typeof(UIButton)));
			twitter.name = "twitter";
			twitter.SetValueChangedDelegate (klikLink);

			google = (UIButton) Instantiate (Resources.Load ("Main/google+", typeof(UIButton)));
			google.name = "google+";
			google.SetValueChangedDelegate (klikLink);

		}

		mainBG = (exSprite) Instantiate (Resources.Load ("Main/Main-BG", typeof(exSprite)), new Vector3 (0, 0, 900), Quaternion.identity);

		play = (UIButtonMaxi)Instantiate(Resources.Load("Main/play", typeof(UIButtonMaxi)), new Vector3(300, -100, 850), Quaternion.identity);
		play.SetValueChangedDelegate (klikPlay);

		option = (UIButtonMaxi)Instantiate(Resources.Load("Main/option", typeof(UIButtonMaxi)), new Vector3(300, -210, 850), Quaternion.identity);
		option.SetValueChangedDelegate (klikOption);

		if (isPC()) {
			exit = (UIButton)Instantiate(Resources.Load("Main/exit", typeof(UIButton)), new Vector3(300, -300, 850), Quaternion.identity);
			exit.SetValueChangedDelegate (klikExit);
			FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 1, 0, null, focusToScreen);
		} else {
			if(Katalog_Base.doUpdateNews &&	 Katalog_Base.isAnyNewsUpdate())
			{
				newsUpdate.transform.position  	= new Vector3(newsUpdate.transform.position.x, newsUpdate.transform.position.y,799);
			}

			if (!isIOS())
			{
				more = (UIButtonMaxi)Instantiate(Resources.Load("Main/more", typeof(UIButtonMaxi)), new Vector3(300, -300, 850), Quaternion.identity);
				more.SetValueChangedDelegate (klikMore);
				tombolNews.SetValueChangedDelegate(klikTombol);

				if (SaveValue.Instance.UnlockedLevel > 10 && GlobalInstance.Instance.SCENEBEFORE == "Logo - Maximize") {
					if (Katalog_Base.showTipsDialog) {
						GameObject maxTips = (GameObject) Instantiate(Resources.Load(TipsDialog.pathCommon + "Maximize_Tips"), new Vector3(0, 150, 480), Quaternion.identity);
						maxTips.name = "Maximize_Tips";
						FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0.3f), EZAnimation.linear, 0.7f, 0, null, null);
					} else {
						FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 1, 0, null, focusToScreen);
					}
				} else {
					FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 1, 0, null, focusToScreen);
				}
			} else {
				FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 1, 0, null, focusToScreen);
			}
		}
	}

	void klikLink(IUIObject obj){
		if (obj.name == "facebook") {
			Application.OpenURL ("http://www.facebook.com/example.studio");
		} else if (obj.name == "twitter") {
			Application.OpenURL ("https://twitter.com/examplestudio");
		} else if (obj.name == "google+") {
			Application.OpenURL ("https://plus.google.com/000000000000000000000");
		}
	}

	private void focusToScreen(EZAnimation anim)
	{
		blur.transform.position = new Vector3(-3000,0,500);
	}
	
	void klikPlay (IUIObject obj) {

		if (SaveValue.Instance.SOUND)
			GlobalInstance.Instance.KLIKBUTTON.Play ();

		play.SetValueChangedDelegate (null);
		play.SetAnimCompleteDelegate (delayPlay);
		play.playAnimCode(0);
	}

	void delayPlay (SpriteBase spr)
	{
		play.SetAnimCompleteDelegate (null);

		CustomCursor.HideCursor(true);

		bool cek	= false;

		if (SaveValue.Instance.IN_DEMO) {
			for (int i = 0; i < 12; i++) {
				if (SaveValue.Instance.SudahMain [i]) {
					cek = true;
					break;
				}
			}
			if (!cek) {
				GlobalInstance.Instance.ChangeScene ("AnimPembuka");
			} else {
				GlobalInstance.Instance.ChangeScene ("InLevelSelect");
				GlobalInstance.Instance.MODE = 2;
			}
		} else {
			for (int i = 0; i < 100; i++) {
				if (SaveValue.Instance.SudahMain [i]) {
					cek = true;
					break;
				}
			}
			if (!cek) {
				GlobalInstance.Instance.ChangeScene ("AnimPembuka");
			} else {
				GlobalInstance.Instance.ChangeScene ("InLevelSelect");
				GlobalInstance.Instance.MODE = 2;
			}
		}
	}

	void klikOption (IUIObject obj) {
		
		if (SaveValue.Instance.SOUND)
			GlobalInstance.Instance.KLIKBUTTON.Play ();

		option.SetValueChangedDelegate (null);
		option.SetAnimCompleteDelegate (delayOption);
		option.playAnimCode(0);
	}
	
	void delayOption (SpriteBase spr)
	{
		option.SetAnimCompleteDelegate (null);		
		CustomCursor.HideCursor(true);
		GlobalInstance.Instance.ChangeScene ("Option - Screen");
	}

	void klikExit (IUIObject obj) {
		if (SaveValue.Instance.SOUND)
			GlobalInstance.Instance.KLIKBUTTON.Play ();

		exit.SetAnimCompleteDelegate (delayExit);
		exit.PlayAnim(0);
	}

	void delayExit (SpriteBase spr)
	{
		exit.SetValueChangedDelegate (null);
		exit.SetAnimCompleteDelegate (null);

		CustomCursor.HideCursor(true);

		Application.Quit();
	}

	void klikMore (IUIObject obj) {

		if (SaveValue.Instance.SOUND)
			GlobalInstance.Instance.KLIKBUTTON.Play ();
	
		more.SetValueChangedDelegate (null);
		more.SetAnimCompleteDelegate (delayMore);
		
		more.playAnimCode(0);
	}
	
	void delayMore (SpriteBase spr)
	{
		more.SetValueChangedDelegate (null);
		more.SetAnimCompleteDelegate (null);
		
		GlobalInstance.Instance.ChangeScene ("KatalogScene");
	}
	void klikTombol(IUIObject obj) {

		if (Katalog_Base.doUpdateNews) {
			Katalog_Base.doUpdateNews = false;
			tombolNews.gotoAndStop(0);

			if (Katalog_Base.newsUpdate) {
				for (int i=0 ; i < Katalog_GameSaveLoad._StoreAppData.productList.Length ; i++) {
					if (Katalog_GameSaveLoad._StoreAppData.productList[i].productNews) {
						PlayerPrefs.SetString ("ProductDate["+i+"]", Katalog_GameSaveLoad._StoreAppData.productList[i].productDate);
					} else {
						break;
					}
				}

				Katalog_Base.newsUpdate = false;
			}
		}

		if (enableKlik) {
			showNews = !showNews;

			if (showNews) {
                AnimatePosition.Do(obj.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(obj.transform.localPosition.x,    261, obj.transform.localPosition.z), EZAnimation.spring, 0.5f, 0, null, moveFinished);
				if(newsUpdate.transform.position.z < 800)
				{
					newsUpdate.transform.position  	= new Vector3(newsUpdate.transform.position.x, newsUpdate.transform.position.y,1000);
				}
			} else {
                AnimatePosition.Do(obj.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(obj.transform.localPosition.x,    388, obj.transform.localPosition.z), EZAnimation.spring, 0.5f, 0, null, moveFinished);
				KatalogPrefab.showKatalog = false;
				Katalog_Base.hideConProblem(true);
			}

			enableKlik = false;
		}
	}

    void moveFinished(EZAnimation obj)
    {
		if (showNews) {
			KatalogPrefab.showKatalog = true;
			Katalog_Base.hideConProblem(false);
		}
        enableKlik = true;
    }
}
