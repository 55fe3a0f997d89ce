using UnityEngine;
using System.Collections;

/// <summary>
/// A fan outside the grid at column koorFanX or row koorFanY, blowing its way: "atas" up,
/// "bawah" down, "kiri" left, "kanan" right.
/// </summary>
public class fan_script : MonoBehaviour {

	public string	arahFan;
	public int	koorFanX;
	public int	koorFanY;

	/// <summary>
	/// Moves the item along the fan's way, cell by cell, until the next cell is outside the grid,
	/// a wall or a piece other than fire or thorns.
	/// </summary>
	public void blowItem(GameObject item, int row, int column, int type){
		Main_Script main = GameObject.Find("Controller").GetComponent<Main_Script>();
		int keBaris = row;
		int keKolom = column;
		while (main.bisaLewat(keBaris + Main_Script.langkahBaris(arahFan), keKolom + Main_Script.langkahKolom(arahFan))) {
			keBaris += Main_Script.langkahBaris(arahFan);
			keKolom += Main_Script.langkahKolom(arahFan);
		}
		main.pindahItem(item, row, column, keBaris, keKolom, type);
		AnimatePosition.Do(item, EZAnimation.ANIM_MODE.To, main.posisi(keBaris, keKolom, item.transform.position.z), EZAnimation.linear, 0.5f, 0, null, null);
	}
}
