using UnityEngine;
using System.Collections;

/// <summary>
/// A box or an ice block (myType 3) on the grid. Ice slides on in the way it was pushed.
/// </summary>
public class box_script : MonoBehaviour {

	public int	myType;
	public string	arahGerak;
	public EZAnimation	animIce;
	public bool	iceStop;

	/// <summary>
	/// Runs when the ice block's move ends: it slides on one cell a move, in the way it was
	/// moving, while the next cell is free and iceStop is not set.
	/// </summary>
	public void cekIceMove(EZAnimation anim){
		Main_Script main = GameObject.Find("Controller").GetComponent<Main_Script>();
		int b = main.baris(gameObject);
		int k = main.kolom(gameObject);
		int keB = b + Main_Script.langkahBaris(arahGerak);
		int keK = k + Main_Script.langkahKolom(arahGerak);
		if (!iceStop && main.bisaLewat(keB, keK)) {
			main.pindahItem(gameObject, b, k, keB, keK, myType);
			animIce = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, main.posisi(keB, keK, transform.position.z), EZAnimation.linear, 0.5f, 0, null, cekIceMove);
		}
	}

	/// <summary>
	/// Runs when the melt animation ends: the melted ice is gone.
	/// </summary>
	public void melted(SpriteBase spr){
		Destroy(gameObject);
	}
}
