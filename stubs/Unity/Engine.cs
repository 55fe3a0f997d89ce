// Stand-in of Unity's player loop: MonoBehaviour with Start (a coroutine or not)/Update/OnGUI (once
// for the layout event and once for the repaint, each frame), coroutines, Invoke, and
// Engine, the one static world that the host steps frame by frame and loads scenes into.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class MonoBehaviour : Component {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			c.step();
			return c;
		}
		public void StopAllCoroutines() {
			foreach (List<Coroutine> list in new[] { Engine.nextFrame, Engine.timed, Engine.endOfFrame }) {
				foreach (Coroutine c in list.Where(c => c.owner == (object)this)) c.done = true;
				list.RemoveAll(c => c.done);
			}
		}
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
		public static void print(object message) { Debug.Log(message); }

		/// <summary>Calls a parameterless method by name, private ones and those of base classes included.</summary>
		internal bool call(string methodName) {
			for (Type t = GetType(); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null) continue;
				try {
					if (m.Invoke(this, null) is IEnumerator routine) StartCoroutine(routine);
				} catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
				return true;
			}
			return false;
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float until;
		internal List<Coroutine> waiting = new List<Coroutine>();

		internal void step() {
			if (done) return;
			bool more = false;
			if (owner) {
				try { more = routine.MoveNext(); } catch (Exception e) { Debug.LogError(e); }
			}
			if (!more) {
				done = true;
				foreach (Coroutine c in waiting) c.step();
				return;
			}
			object y = routine.Current;
			if (y is WaitForSeconds w) { until = Time.time + w.seconds; Engine.timed.Add(this); }
			else if (y is WaitForEndOfFrame) Engine.endOfFrame.Add(this);
			else if (y is Coroutine c && !c.done) c.waiting.Add(this);
			else Engine.nextFrame.Add(this);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	/// <summary>The world: every object in the scene, the frame step and the scene loads.</summary>
	public static class Engine {
		/// <summary>
		/// Every Step advances time by this fixed 1/30 s times timeScale. In Unity, deltaTime
		/// follows the real time each frame takes.
		/// </summary>
		public const float frameTime = 1 / 30f;
		public static Action<string> report = Console.WriteLine;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> nextFrame = new List<Coroutine>(), timed = new List<Coroutine>(), endOfFrame = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<EZAnimation> animations = new List<EZAnimation>();
		internal static string pendingLevel;

		internal class Invocation {
			public MonoBehaviour owner;
			public string method;
			public float at, rate;
		}

		/// <summary>Empties the world, as a new start of the program would.</summary>
		public static void Reset() {
			objects.Clear(); destroyQueue.Clear(); nextFrame.Clear(); timed.Clear(); endOfFrame.Clear();
			invokes.Clear(); animations.Clear(); PlayerPrefs.values = null; Resources.loaded.Clear();
			pendingLevel = null;
			Application.loadedLevelName = "";
			Time.timeScale = 1;
			Time.time = 0;
			UIManager.instance = new UIManager();
		}

		public static void Step() {
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = behaviours();
			// A coroutine that yields during this frame goes on at the next one, as in Unity.
			List<Coroutine> waited = nextFrame.ToList();
			foreach (MonoBehaviour b in live) {
				if (b && !b.started) { b.started = true; b.call("Start"); }
			}
			foreach (MonoBehaviour b in live) if (b && b.gameObject.activeInHierarchy) b.call("Update");
			resume(nextFrame, waited.Contains);
			resume(timed, c => Time.time >= c.until);
			foreach (Invocation i in invokes.ToList()) {
				if (!i.owner) { invokes.Remove(i); continue; }
				if (Time.time < i.at || !invokes.Contains(i)) continue;
				if (i.rate < 0) invokes.Remove(i); else i.at += i.rate;
				i.owner.call(i.method);
			}
			foreach (EZAnimation a in animations.ToList()) a.tick(Time.deltaTime);
			foreach (EventType type in new[] { EventType.Layout, EventType.Repaint }) {
				Event.current = new Event { type = type };
				foreach (MonoBehaviour b in behaviours()) if (b.started) b.call("OnGUI");
			}
			resume(endOfFrame, c => true);
			foreach (Object o in destroyQueue.ToList()) destroy(o);
			destroyQueue.Clear();
			if (pendingLevel != null) loadLevel();
		}

		static List<MonoBehaviour> behaviours() {
			return objects.Where(g => g && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void resume(List<Coroutine> list, Func<Coroutine, bool> due) {
			List<Coroutine> ready = list.Where(due).ToList();
			list.RemoveAll(ready.Contains);
			foreach (Coroutine c in ready) c.step();
		}

		static void destroy(Object o) {
			o.destroyed = true;
			if (o is Component c) { c.gameObject.components.Remove(c); return; }
			GameObject g = (GameObject)o;
			g.transform.parent = null;
			markDead(g);
			objects.RemoveAll(x => x.destroyed);
		}

		static void markDead(GameObject g) {
			g.destroyed = true;
			foreach (Transform t in g.transform.children) markDead(t.gameObject);
		}

		static void loadLevel() {
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects) {
				Transform root = g.transform;
				while (!(root.parent is null)) root = root.parent;
				if (!root.gameObject.keep) g.destroyed = true;
			}
			objects.RemoveAll(x => x.destroyed);
			Application.loadedLevelName = level;
			Application.buildScene?.Invoke(level);
		}

		internal static Object clone(Object original, Vector3? position) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = copyTree(source);
			copy.name = source.name + "(Clone)";
			if (position != null) copy.transform.position = position.Value;
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
		}

		static GameObject copyTree(GameObject source) {
			GameObject g = new GameObject(source.name);
			g.components.Clear();
			foreach (Component c in source.components) {
				Component k = c.copy();
				k.gameObject = g;
				g.components.Add(k);
				if (k is MonoBehaviour m) m.started = false;
				if (k is SpriteBase sprite) sprite.dropDelegates();
				if (k is Renderer r) r.material = new Material { mainTexture = r.material.mainTexture };
				if (k is Transform t) {
					g.transform = t;
					t.children = new List<Transform>();
					t.parentTransform = null;
				}
			}
			g.activeSelf = source.activeSelf;
			foreach (Transform child in source.transform.children) {
				Transform t = copyTree(child.gameObject).transform;
				Vector3 local = t.localPosition;
				t.parent = g.transform;
				t.localPosition = local;
			}
			return g;
		}
	}
}
