using UnityEngine;
using System.Collections;

/// <summary>
/// A wolf that walks jarakPatroli units and back again while blhPatroli is set; balikPos is set
/// while it walks back.
/// </summary>
public class wolf_script : MonoBehaviour {

	public EZAnimation	animWolf;
	public bool	blhPatroli = true;
	public bool	balikPos;
	public float	jarakPatroli = 256;

	void Start () {
		patroli(null);
	}

	void patroli(EZAnimation anim){
		if (blhPatroli) {
			animWolf = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.By, new Vector3(balikPos ? -jarakPatroli : jarakPatroli, 0, 0), EZAnimation.linear, 2, 0, null, patroli);
			balikPos = !balikPos;
		}
	}
}
