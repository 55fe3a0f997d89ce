/*
 * Follows the start-up chain of logo scenes into the main menu, and the ChangeScene path through
 * the loading screen. Scene time is advanced with Adegan.jalan, and the "Scene " lines in
 * Dunia.log give the order of loads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MulaiTest {

	[Fact]
	public void The_logos_lead_to_the_main_menu_with_one_pair_of_side_sprites() {
		Dunia.mulai();
		Adegan.pasang();

		Adegan.jalan(8);
		Assert.Equal("LogoPublisher - Screen", Application.loadedLevelName);
		Adegan.jalan(2);
		Assert.Equal("Logo - Maximize", Application.loadedLevelName);
		Adegan.jalan(6);
		Assert.Equal("Main - Screen", Application.loadedLevelName);
		Assert.Equal("Logo - Maximize", GlobalInstance.Instance.SCENEBEFORE);

		// Loading the logo scene again must not add a second addLeft or addRight object.
		Application.LoadLevel("Logo - Maximize");
		Adegan.jalan(6);
		Assert.Equal("Main - Screen", Application.loadedLevelName);
		Assert.Single(Engine.objects, g => g.name == "addLeft");
		Assert.Single(Engine.objects, g => g.name == "addRight");
	}

	class Pengamat : MonoBehaviour {
		public static List<float> skala = new List<float>();
		void Update() { skala.Add(Time.timeScale); }
	}

	[Fact]
	public void ChangeScene_goes_through_the_loading_scene_with_time_frozen() {
		Dunia.mulai();
		Adegan.pasang();
		Adegan.jalan(16);
		// Wraps Application.buildScene so a Pengamat is added only when the loading scene is
		// built, recording Time.timeScale on each Update it gets.
		System.Action<string> bangun = Application.buildScene;
		Application.buildScene = nama => {
			bangun(nama);
			if (nama == "Loading - Screen") new GameObject("pengamat").AddComponent<Pengamat>();
		};
		Pengamat.skala.Clear();

		GlobalInstance.Instance.ChangeScene("Option - Screen");
		Adegan.jalan(1);

		// Skip(3) passes over the three earlier scene lines. Pengamat saw one frame, at timeScale
		// 0, and time is back to 1 afterwards.
		Assert.Equal(new[] { "Scene Loading - Screen", "Scene Option - Screen" }, Dunia.log.Where(l => l.StartsWith("Scene ")).Skip(3));
		Assert.Equal(new float[] { 0 }, Pengamat.skala);
		Assert.Equal("Option - Screen", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.False(SaveValue.Instance.IsLoading);
	}
}
