// The host: starts at the publisher's logo and reads commands from standard input:
// wait SECONDS, load SCENE, click NAME[#N], slide NAME[#N] VALUE, show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program {

	static void Main() {
		Adegan.pasang();
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Split(' ', 2) separates only the command word, so the argument keeps its own spaces.
			// For example, "slide Music Volume 0.5" gives "slide" and "Music Volume 0.5".
			string[] kata = line.Trim().Split(' ', 2);
			string arg = kata.Length > 1 ? kata[1] : "";
			if (kata[0] == "wait") {
				// InvariantCulture makes "0.5" parse as one half whatever the machine's locale. A
				// value that is not a number throws, and that ends the loop and the program.
				Adegan.jalan(float.Parse(arg, CultureInfo.InvariantCulture));
			} else if (kata[0] == "load") {
				// LoadLevel only records the scene. The first Step finishes its frame and then
				// builds the new scene at its end. The second Step gives the new scene's
				// behaviours their Start and first Update.
				Application.LoadLevel(arg);
				Engine.Step();
				Engine.Step();
			} else if (kata[0] == "click") {
				UIButton b = Adegan.cari<UIButton>(arg);
				// Tap returns false while UIManager input is locked, and then the button's
				// delegate is not called.
				if (b == null) Console.WriteLine("no control " + arg);
				else if (!UIManager.instance.Tap(b)) Console.WriteLine("input locked");
			} else if (kata[0] == "slide") {
				// The value is split off at the last space, so a control name that contains spaces
				// still matches. For example, "Music Volume 0.5" gives the name "Music Volume" and
				// the value "0.5".
				int spasi = arg.LastIndexOf(' ');
				UISlider s = Adegan.cari<UISlider>(arg.Substring(0, spasi));
				if (s == null) Console.WriteLine("no slider " + arg);
				else if (!UIManager.instance.Slide(s, float.Parse(arg.Substring(spasi + 1), CultureInfo.InvariantCulture))) Console.WriteLine("input locked");
			} else if (kata[0] == "show") {
				// Only objects active in the hierarchy are printed, in the order they sit in
				// Engine.objects.
				foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy)) Console.WriteLine(tampil(g));
			} else if (kata[0] != "") {
				Console.WriteLine("commands: wait SECONDS, load SCENE, click NAME[#N], slide NAME[#N] VALUE, show");
			}
		}
	}

	/// <summary>Path, position, hidden or not, frame, text, volume, texture set or not.</summary>
	static string tampil(GameObject g) {
		string s = g.path + " " + g.transform.position;
		SpriteBase sprite = g.GetComponent<SpriteBase>();
		if (sprite) s += (sprite.hidden ? " hidden" : "") + " frame " + sprite.frame;
		SpriteText text = g.GetComponent<SpriteText>();
		if (text) s += (text.hidden ? " hidden" : "") + " text \"" + text.Text + "\"";
		AudioSource audio = g.GetComponent<AudioSource>();
		if (audio) s += " volume " + audio.volume;
		Renderer r = g.GetComponent<Renderer>();
		if (r && r.material.mainTexture) s += " texture";
		return s;
	}
}
