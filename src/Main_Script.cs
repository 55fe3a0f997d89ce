using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game scene's controller: a grid of l rows and p columns at 128 units a cell from the
/// background's offset (map holds each cell's code, mapObj its piece), the traps, the character,
/// the wolves and fans, and the flags the traps read and set.
/// </summary>
public class Main_Script : MonoBehaviour {

	public bool	onLevelEditor;
	public bool	startPlay;
	public bool	modeRotate;
	public bool	modePatroli;

	public int	l = 5;
	public int	p = 7;
	public int	getKolom;
	public int	getBaris;
	public float	xLatarNow;
	public float	yLatarNow;
	public int[,]	map;
	public GameObject[,]	mapObj;

	public List<UIButtonMaxi>	duri = new List<UIButtonMaxi>();
	public List<UIButtonMaxi>	fire = new List<UIButtonMaxi>();
	public List<UIButtonMaxi>	holeInGame = new List<UIButtonMaxi>();
	public List<UIButtonMaxi>	wolfInGame = new List<UIButtonMaxi>();
	public List<UIButtonMaxi>	fanInGame = new List<UIButtonMaxi>();
	public List<UIButtonMaxi>	boxInGame = new List<UIButtonMaxi>();
	public List<UIButtonMaxi>	palet = new List<UIButtonMaxi>();

	public bool	foundFire;
	public bool	foundThorn;
	public bool	dead;
	public bool	lose;

	public sound_script	SC;
	public UIButtonMaxi	swine;
	public EZAnimation	animSwine;
	public Camera	UIcam;
	public bool	isTransporting;
	public bool	blhKlik = true;
	public bool	blhGerak = true;
	public bool	stopcek;
	public bool	next;

	/// <summary>
	/// The pieces are put in mapObj at their cells, boxes over the traps they stand on. In play,
	/// each thorn rises every 6 s (duriTurun lowers it 3 s later) and each fire starts burning.
	/// </summary>
	void Start () {
		mapObj = new GameObject[l, p];
		catat(duri);
		catat(fire);
		catat(holeInGame);
		catat(boxInGame);

		if (!onLevelEditor) {
			startPlay = true;
			foreach (UIButtonMaxi d in duri) {
				d.GetComponent<killerObj_script>().InvokeRepeating("duriLoop", 3, 6);
			}
			foreach (UIButtonMaxi f in fire) {
				f.GetComponent<killerObj_script>().Invoke("fireLoop", 0);
			}
		}
	}

	void catat(List<UIButtonMaxi> daftar){
		foreach (UIButtonMaxi obj in daftar) {
			mapObj[baris(obj.gameObject), kolom(obj.gameObject)] = obj.gameObject;
		}
	}

	/// <summary>
	/// Runs when the character's fail animation ends: the level starts again.
	/// </summary>
	public void levelFailed(SpriteBase spr){
		Application.LoadLevel(Application.loadedLevelName);
	}

	/// <summary>
	/// The level editor's palette: a copy of the palette piece of this type goes on the first free
	/// cell, recorded in map, mapObj and its list.
	/// </summary>
	public void createItem(int type){
		UIButtonMaxi contoh = palet.Find(x => x.GetComponent<killerObj_script>().myType == type);
		for (int b = 0; b < l; b++) {
			for (int k = 0; k < p; k++) {
				if (map[b, k] == 0 && mapObj[b, k] == null) {
					UIButtonMaxi item = (UIButtonMaxi) Instantiate(contoh, posisi(b, k, contoh.transform.position.z), Quaternion.identity);
					map[b, k] = type;
					mapObj[b, k] = item.gameObject;
					if (type == 6) {
						duri.Add(item);
					} else if (type == 4) {
						fire.Add(item);
					} else if (type == 5) {
						holeInGame.Add(item);
					}
					return;
				}
			}
		}
	}

	public int baris(GameObject obj){
		return (int) Mathf.Abs((obj.transform.position.y - yLatarNow)/128);
	}

	public int kolom(GameObject obj){
		return (int) Mathf.Abs((obj.transform.position.x + xLatarNow)/128);
	}

	public Vector3 posisi(int b, int k, float z){
		return new Vector3(k*128 - xLatarNow, yLatarNow - b*128, z);
	}

	public static int langkahBaris(string arah){
		return arah == "atas" ? -1 : arah == "bawah" ? 1 : 0;
	}

	public static int langkahKolom(string arah){
		return arah == "kiri" ? -1 : arah == "kanan" ? 1 : 0;
	}

	/// <summary>
	/// An item may enter a cell inside the grid that is not a wall (-18) and holds no piece, or
	/// only fire (4) or thorns (6).
	/// </summary>
	public bool bisaLewat(int b, int k){
		return b >= 0 && k >= 0 && b < l && k < p && map[b, k] != -18
			&& (mapObj[b, k] == null || map[b, k] == 4 || map[b, k] == 6);
	}

	/// <summary>
	/// Moves an item's record from one cell to another; a trap under the old cell has it back.
	/// </summary>
	public void pindahItem(GameObject item, int b, int k, int keB, int keK, int type){
		map[b, k] = 0;
		mapObj[b, k] = null;
		foreach (UIButtonMaxi trap in duri) {
			kembalikan(trap, b, k);
		}
		foreach (UIButtonMaxi trap in fire) {
			kembalikan(trap, b, k);
		}
		map[keB, keK] = type;
		mapObj[keB, keK] = item;
	}

	void kembalikan(UIButtonMaxi trap, int b, int k){
		if (baris(trap.gameObject) == b && kolom(trap.gameObject) == k) {
			map[b, k] = trap.GetComponent<killerObj_script>().myType;
			mapObj[b, k] = trap.gameObject;
		}
	}
}
