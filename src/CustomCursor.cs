using UnityEngine;
using System.Collections;

/// <summary>
/// The mouse cursor: hidden or shown, and which of the cursor pictures is in use.
/// </summary>
public class CustomCursor {

	public static int	cursorNow;

	public static void HideCursor(bool hide){
		Screen.showCursor = !hide;
	}

	public static void SetCurrentCursor(int index){
		cursorNow = index;
		Screen.showCursor = true;
	}
}
