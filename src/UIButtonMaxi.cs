using UnityEngine;
using System.Collections;

/// <summary>
/// A UIButton whose frame animations are played by index or by name, stopped on a frame and read
/// back. The anim-complete delegate runs when an animation ends.
/// </summary>
public class UIButtonMaxi : UIButton {

	public void playAnimCode(int index){
		PlayAnim(index);
	}

	public void playAnimCode(string namaAnim){
		PlayAnim(namaAnim);
	}

	public void gotoAndStop(int frameKe){
		StopAnim();
		frame = frameKe;
	}

	public int GetCurrentFrame(){
		return frame;
	}

	public int getMaxFrame(){
		return frameCount;
	}
}
