using UnityEngine;
using System.Collections;

/// <summary>
/// The tips dialog: a tap closes it. isDestroy tells the main menu to fade its cover away.
/// </summary>
public class TipsDialog : MonoBehaviour {

	public static bool	isDestroy = false;
	public static string	pathCommon = "Tips/";

	void Start () {
		GetComponent<UIButton>().SetValueChangedDelegate(klikTutup);
	}

	void klikTutup(IUIObject obj){
		isDestroy = true;
		Destroy(gameObject);
	}
}
