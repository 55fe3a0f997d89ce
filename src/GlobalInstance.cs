using UnityEngine;
using System.Collections;

/// <summary>
/// What the scenes hand on to each other. ChangeScene keeps the name in SCENEAFTER and loads the
/// loading scene, whose load_script then loads it.
/// </summary>
public class GlobalInstance {

	private static GlobalInstance instance;

	public AudioSource	KLIKBUTTON;
	public string	SCENEBEFORE = "";
	public string	SCENEAFTER = "";
	public int	MODE;

	public static GlobalInstance Instance {
		get {
			if (instance == null) {
				instance = new GlobalInstance();
			}
			return instance;
		}
	}

	public void ChangeScene(string scene){
		SCENEAFTER = scene;
		Application.LoadLevel("Loading - Screen");
	}
}
