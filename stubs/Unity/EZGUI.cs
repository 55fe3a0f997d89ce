// Stand-in of the EZ GUI plug-in: sprites with named frame animations, buttons, list, slider and
// text controls, the input manager that takes the host's taps, and the fade and move animations.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public interface IUIObject {
	GameObject gameObject { get; }
	Transform transform { get; }
	string name { get; set; }
}

public delegate void EZValueChangedDelegate(IUIObject obj);

/// <summary>A sprite whose named frame animations play one frame a game frame.</summary>
public class SpriteBase : MonoBehaviour {
	public delegate void AnimCompleteDelegate(SpriteBase sprite);

	public class Anim {
		public string name;
		public int[] frames;
	}

	public Anim[] animations = new Anim[0];
	public int frameCount = 1;
	public int frame;
	public bool hidden;
	public Color Color = new Color(1, 1, 1, 1);
	private Anim playing;
	private int step;
	private AnimCompleteDelegate animComplete;

	public void Hide(bool hide) { hidden = hide; }
	public void SetAnimCompleteDelegate(AnimCompleteDelegate del) { animComplete = del; }
	public bool IsAnimating() { return playing != null; }
	public void PlayAnim(int index) { play(index >= 0 && index < animations.Length ? animations[index] : null); }
	public void PlayAnim(string name) { play(animations.FirstOrDefault(a => a.name == name)); }
	public void StopAnim() { playing = null; }
	/// <summary>A copy starts with no delegates, as in Unity, which does not copy them.</summary>
	internal virtual void dropDelegates() { animComplete = null; }

	/// <summary>An animation that the sprite lacks completes at once.</summary>
	private void play(Anim anim) {
		playing = anim;
		step = 0;
		if (anim == null) animComplete?.Invoke(this);
		else frame = anim.frames[0];
	}

	private void Update() {
		if (playing == null) return;
		if (++step < playing.frames.Length) {
			frame = playing.frames[step];
			return;
		}
		playing = null;
		animComplete?.Invoke(this);
	}
}

public class PackedSprite : SpriteBase { }

public class UIButton : SpriteBase, IUIObject {
	private EZValueChangedDelegate changed;
	public void SetValueChangedDelegate(EZValueChangedDelegate del) { changed = del; }
	public void RemoveValueChangedDelegate(EZValueChangedDelegate del) { changed -= del; }
	internal void tap() { changed?.Invoke(this); }
	internal override void dropDelegates() { base.dropDelegates(); changed = null; }
}

public class UIListButton : UIButton { }

public class UITextField : MonoBehaviour { }

public class SpriteText : MonoBehaviour {
	public string Text = "";
	public bool hidden;
	public TextAsset font;
	/// <summary>
	/// The fontMaterial argument is ignored in this stub, while EZ GUI applies it to the text.
	/// </summary>
	public void SetFont(TextAsset font, Material fontMaterial) { this.font = font; }
	public void Hide(bool hide) { hidden = hide; }
}

/// <summary>Items go under the child "Mover".</summary>
public class UIScrollList : MonoBehaviour {
	public Vector2 viewableArea = new Vector2(600, 400);
	public bool touchScroll;

	private Transform mover {
		get {
			Transform m = transform.children.FirstOrDefault(c => c.name == "Mover");
			if (!(m is null)) return m;
			m = new GameObject("Mover").transform;
			m.parent = transform;
			return m;
		}
	}

	public void ClearList(bool destroy) {
		foreach (Transform item in mover.children.ToList()) {
			if (destroy) Destroy(item.gameObject); else item.parent = null;
		}
	}
	public void AddItem(UIListButton item) {
		Transform m = mover;
		item.transform.parent = m;
		item.transform.localPosition = new Vector3(0, -100 * (m.children.Count - 1), 0);
	}
	/// <summary>
	/// The body is empty, so the list never moves, whereas EZ GUI scrolls the list to the given
	/// position.
	/// </summary>
	public void ScrollListTo(float pos) { }
}

/// <summary>A changed value calls methodToInvoke on scriptWithMethodToInvoke by name.</summary>
public class UISlider : MonoBehaviour {
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	public float Value;
	public float defaultValue;
	internal void slide(float value) {
		Value = value;
		scriptWithMethodToInvoke?.call(methodToInvoke);
	}
}

/// <summary>The host's taps and slides reach the controls through here, unless input is locked.</summary>
public class UIManager {
	public static UIManager instance = new UIManager();
	private bool locked;
	public void LockInput() { locked = true; }
	public void UnlockInput() { locked = false; }
	public bool Tap(UIButton button) {
		if (!locked) button.tap();
		return !locked;
	}
	public bool Slide(UISlider slider, float value) {
		if (!locked) slider.slide(value);
		return !locked;
	}
}

/// <summary>An animation over scaled time that runs after its delay, then calls its completion delegate.</summary>
public abstract class EZAnimation {
	public enum ANIM_MODE { To, By, FromTo }
	public delegate float Interpolator(float time, float start, float delta, float duration);
	public delegate void CompletionDelegate(EZAnimation anim);

	public static float linear(float time, float start, float delta, float duration) {
		return duration <= 0 || time >= duration ? start + delta : start + delta * time / duration;
	}
	public static float spring(float time, float start, float delta, float duration) {
		float x = duration <= 0 ? 1 : Math.Min(time / duration, 1);
		return start + delta * (1 - (1 - x) * (1 - x) * (float)Math.Cos(x * 9));
	}

	protected Interpolator interpolator;
	protected float[] from, delta;
	private float elapsed, duration, delay;
	private CompletionDelegate endDelegate;
	private bool running;

	protected void start(ANIM_MODE mode, float[] begin, float[] dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate endDel) {
		from = begin;
		delta = mode == ANIM_MODE.By ? dest : dest.Select((d, i) => d - begin[i]).ToArray();
		interpolator = interp;
		this.duration = duration;
		this.delay = delay;
		endDelegate = endDel;
		running = true;
		Engine.animations.Add(this);
		startDel?.Invoke(this);
	}

	protected float[] at(float time) { return from.Select((f, i) => interpolator(time, f, delta[i], duration)).ToArray(); }
	protected abstract bool apply(float time);

	internal void tick(float deltaTime) {
		elapsed += deltaTime;
		if (elapsed < delay) return;
		if (!apply(Math.Min(elapsed - delay, duration))) {
			running = false;
			Engine.animations.Remove(this);
		} else if (elapsed - delay >= duration) End();
	}

	/// <summary>Jumps to the end value and runs the completion delegate.</summary>
	public void End() {
		if (!running) return;
		running = false;
		Engine.animations.Remove(this);
		if (apply(duration)) endDelegate?.Invoke(this);
	}
}

public class FadeSprite : EZAnimation {
	private SpriteBase sprite;

	public static FadeSprite Do(SpriteBase sprite, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate endDel) {
		FadeSprite f = new FadeSprite { sprite = sprite };
		f.start(mode, new[] { begin.r, begin.g, begin.b, begin.a }, new[] { dest.r, dest.g, dest.b, dest.a }, interp, duration, delay, startDel, endDel);
		return f;
	}
	public static FadeSprite Do(SpriteBase sprite, ANIM_MODE mode, Color dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate endDel) {
		return Do(sprite, mode, sprite.Color, dest, interp, duration, delay, startDel, endDel);
	}

	protected override bool apply(float time) {
		if (!sprite) return false;
		float[] c = at(time);
		sprite.Color = new Color(c[0], c[1], c[2], c[3]);
		return true;
	}
}

public class AnimatePosition : EZAnimation {
	private GameObject target;

	public static AnimatePosition Do(GameObject obj, ANIM_MODE mode, Vector3 dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate endDel) {
		AnimatePosition a = new AnimatePosition { target = obj };
		Vector3 p = obj.transform.localPosition;
		a.start(mode, new[] { p.x, p.y, p.z }, new[] { dest.x, dest.y, dest.z }, interp, duration, delay, startDel, endDel);
		return a;
	}

	protected override bool apply(float time) {
		if (!target) return false;
		float[] p = at(time);
		target.transform.localPosition = new Vector3(p[0], p[1], p[2]);
		return true;
	}
}
