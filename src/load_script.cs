/*
 * Acts as a loading scene. It pauses game time, frees unused assets, places the persistent side
 * sprites at x = ±632, and shows a background and loading text. A coroutine then loads the scene
 * named in SCENEAFTER and restores normal time.
 */
using UnityEngine;
using System.Collections;

public class load_script : MonoBehaviour {
	
	private exSprite	BG;

	private UIButton	text;

	// Use this for initialization
	void Start () {
        Time.timeScale = 0.0f;

        Resources.UnloadUnusedAssets();

		exSprite	addLeft 	= GameObject.Find("addLeft").GetComponent<exSprite>();
		exSprite	addRight 	= GameObject.Find("addRight").GetComponent<exSprite>();

		addLeft.transform.position = new Vector3(-632, 0, 750);
		addRight.transform.position = new Vector3(632, 0, 750);

		addLeft.transform.localScale = new Vector3(1,1,1);
		addRight.transform.localScale = new Vector3(1,1,1);
		
		BG = (exSprite)Instantiate(Resources.Load("loading/BG", typeof(exSprite)), new Vector3(0, 0, 900), Quaternion.identity);
		text = (UIButton)Instantiate(Resources.Load("loading/loadingText", typeof(UIButton)), new Vector3(0, -300, 850), Quaternion.identity);

		if (this != null) {
			StartCoroutine(changeScene());
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	private IEnumerator	changeScene()
	{
		// WaitForEndOfFrame does not depend on timeScale, so it still resumes while time is set to
		// 0. It lets the loading screen be drawn before the next scene loads.
		yield return new WaitForEndOfFrame();

		Application.LoadLevel(GlobalInstance.Instance.SCENEAFTER);
		System.GC.Collect();

		Resources.UnloadUnusedAssets();

		SaveValue.Instance.IsLoading = false;
		Time.timeScale = 1.0f;

		yield return null;
	}
}
