using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Publisher logo scene: waits 2s, fades the logo in over fadeTime, holds it for waitingTime, fades
/// it out, then loads the logo scene.
/// </summary>
public class publisher_script : MonoBehaviour {

	public exSprite	logoPublisher;

	private Texture2D	getTexture;
	private float	alphaFadeValue = 0.0f;
	private int	sequence;
	private float	fadeTime = 2.0f;
	private float	waitingTime = 3.0f;

	IEnumerator Start () {
		WWW imageLoader;

		if (Application.platform == RuntimePlatform.Android) {
			imageLoader = new WWW("jar:file://" + Application.dataPath + "/StreamingAssets/LogoPublisher/logo_pellara.jpg"); //special case for OBB - app resides in jar file.
		} else {
			if (File.Exists(Application.dataPath + "/Raw/LogoPublisher/logo_pellara.jpg")){
				Debug.Log("file ditemukan");
			}
			imageLoader = new WWW("file://" + Application.dataPath + "/Raw/LogoPublisher/logo_pellara.jpg");
		}
		
		// The texture is read once the WWW has finished loading it.
		yield return imageLoader;
		getTexture = imageLoader.texture;

		logoPublisher.renderer.material.mainTexture = getTexture;
		logoPublisher.transform.localScale = new Vector3(0,0,1);

		sequence = 0;
	}
	
	void OnGUI(){

		// All four channels share one value, so alpha 0 is fully hidden and 1 fully shown.
		GUI.color = new Color(alphaFadeValue, alphaFadeValue, alphaFadeValue, alphaFadeValue);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), getTexture, ScaleMode.StretchToFill); //Draws image relative to display resolution.

		// OnGUI runs for several events a frame; the sequence moves on at the repaint alone, once a frame.
		if (Event.current.type != EventType.Repaint) return;

		// Cases 5 and 100 are idle states, waiting for standby or FadeOut to move the sequence on.
		switch (sequence)
		{
			case 0 :
				if (this != null) 
				{
					StartCoroutine(standby());
				}
				// Leaving case 0 at once keeps the next OnGUI call from starting a second
				// coroutine.
				sequence = 5;
				break;
			case 5 :
				//do nothing
				break;
			case 10 :
				alphaFadeValue = Mathf.Clamp01(alphaFadeValue + Time.deltaTime / fadeTime); //Clamps between 0 and 1, increases over time

				if (alphaFadeValue >= 1.0) //Checks if display is fully obscured
				{
					alphaFadeValue = 1.0f;
					Invoke("FadeOut", waitingTime);
					sequence = 100;
				}
				break;
			case 100 :
				//do nothing
				break;
			case 150 :
				alphaFadeValue = Mathf.Clamp01(alphaFadeValue - Time.deltaTime / fadeTime); //Clamps between 0 and 1, decreases over time

				// Clamp01 returns exactly 0 once the fade goes past zero, so this equality check
				// is reached.
				if (alphaFadeValue == 0)
				{
					sequence = 300;
				}
				break;
			case 300 :
				Application.LoadLevel("Logo - Maximize");
				break;
		}
	}
	
	private IEnumerator standby()
	{	 
		yield return new WaitForSeconds(2);
		sequence = 10;
	}

	private void  FadeOut (){
		sequence = 150; //plays fade
	}
}
