using UnityEngine;
using System.Collections;

/// <summary>
/// The game scene's sounds (Main_Script.SC); each plays only while SOUND is on.
/// </summary>
public class sound_script : MonoBehaviour {

	public AudioSource	duri;
	public AudioSource	teriak;
	public AudioSource	esUap;

	public void playDuri(){
		putar(duri);
	}

	public void playTeriak(){
		putar(teriak);
	}

	public void playEs_Uap(){
		putar(esUap);
	}

	void putar(AudioSource suara){
		if (SaveValue.Instance.SOUND) {
			suara.Play();
		}
	}
}
