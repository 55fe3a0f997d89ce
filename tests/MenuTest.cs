/*
 * Walks the main menu and the options screen: buttons that change scene or open links, the tips
 * cover, and the music, sound and slider settings kept in SaveValue.Instance. Settings are checked
 * after Dunia.programBaru, so the asserted values are the ones read back by a new program, not the
 * ones still in memory. musik finds the single "BGM-Main(Clone)" audio source. keOpsi reaches the
 * options through ChangeScene and allows one second to pass the loading scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTest {

	/// <summary>
	/// The expected volumes show the music source plays the stored setting divided by 1.67: full
	/// gives about 0.599, and 0.5 gives about 0.299.
	/// </summary>
	static AudioSource musik() {
		return GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>();
	}

	static void keOpsi() {
		GlobalInstance.Instance.ChangeScene("Option - Screen");
		Adegan.jalan(1);
	}

	[Fact]
	public void The_menu_buttons_lead_to_their_scenes_and_links() {
		Dunia.sampaiMenu();
		Dunia.klik("facebook");
		Dunia.klik("twitter");
		Assert.Equal(new[] { "OpenURL http://www.facebook.com/example.studio", "OpenURL https://twitter.com/examplestudio" }, Dunia.log.Where(l => l.StartsWith("OpenURL")));

		Dunia.klik("play(Clone)");
		Assert.Equal("AnimPembuka", Application.loadedLevelName);

		// With SudahMain[50] set, play leads to InLevelSelect with MODE 2 instead of AnimPembuka.
		SaveValue.Instance.SudahMain[50] = true;
		Application.LoadLevel("Main - Screen");
		Adegan.jalan(1);
		Dunia.klik("play(Clone)");
		Assert.Equal("InLevelSelect", Application.loadedLevelName);
		Assert.Equal(2, GlobalInstance.Instance.MODE);

		Application.LoadLevel("Main - Screen");
		Adegan.jalan(1);
		Dunia.klik("option(Clone)");
		Assert.Equal("Option - Screen", Application.loadedLevelName);
		Dunia.klik("back(Clone)");
		Assert.Equal("Main - Screen", Application.loadedLevelName);
		Assert.Equal("Option - Screen", GlobalInstance.Instance.SCENEBEFORE);
		// Going to the options and back keeps one music object instead of making a second copy.
		Assert.Single(Engine.objects, g => g.name == "BGM-Main(Clone)");

		Dunia.klik("more(Clone)");
		Assert.Equal("KatalogScene", Application.loadedLevelName);
	}

	[Fact]
	public void The_tips_open_after_the_logo_and_a_tap_clears_the_cover() {
		Dunia.mulai();
		// UnlockedLevel is set to 11 before the scenes start, because the tips are expected with
		// that value.
		SaveValue.Instance.UnlockedLevel = 11;
		Adegan.pasang();
		Adegan.jalan(16);
		UIButtonMaxi blur = Adegan.cari<UIButtonMaxi>("blur(Clone)");
		Assert.NotNull(GameObject.Find("Maximize_Tips"));
		Assert.Equal(0.3f, blur.Color.a, 3);

		Dunia.klik("Maximize_Tips");

		Assert.Null(GameObject.Find("Maximize_Tips"));
		Assert.Equal(0, blur.Color.a);
		Assert.Equal(-3000, blur.transform.position.x);
	}

	[Fact]
	public void Music_toggles_off_and_on_and_is_saved() {
		Dunia.sampaiMenu();
		Assert.Equal(1 / 1.67f, musik().volume, 3);
		keOpsi();

		Dunia.klik("music(Clone)");
		Assert.Equal(0, musik().volume);
		Assert.Equal(2, Adegan.cari<UIButtonMaxi>("music(Clone)").GetCurrentFrame());
		Dunia.programBaru();
		Assert.False(SaveValue.Instance.MUSIC);

		Dunia.klik("music(Clone)");
		Assert.Equal(1 / 1.67f, musik().volume, 3);
		Assert.Equal(0, Adegan.cari<UIButtonMaxi>("music(Clone)").GetCurrentFrame());
		Dunia.programBaru();
		Assert.True(SaveValue.Instance.MUSIC);
	}

	[Fact]
	public void Sound_off_silences_every_click() {
		Dunia.sampaiMenu();
		SaveValue.Instance.GotNewAch = true;
		keOpsi();
		Assert.NotNull(GameObject.Find("gotNew(Clone)"));

		Dunia.klik("sound(Clone)");
		Assert.False(SaveValue.Instance.SOUND);
		// The click count is taken after sound is switched off, and the clicks that follow must
		// leave it unchanged.
		int bunyi = GlobalInstance.Instance.KLIKBUTTON.plays;
		Dunia.klik("back(Clone)");
		Dunia.klik("option(Clone)");
		Assert.Equal(bunyi, GlobalInstance.Instance.KLIKBUTTON.plays);
		Assert.Equal(2, Adegan.cari<UIButtonMaxi>("sound(Clone)").GetCurrentFrame());
	}

	[Fact]
	public void The_sliders_store_the_volumes_and_the_music_follows() {
		Dunia.sampaiMenu();
		keOpsi();

		// Slide returns true when the slider takes the value; the saved values show the first
		// slider is music and "#2" is sound.
		Assert.True(UIManager.instance.Slide(Adegan.cari<UISlider>("slideBar(Clone)"), 0.5f));
		Assert.True(UIManager.instance.Slide(Adegan.cari<UISlider>("slideBar(Clone)#2"), 0.25f));

		Assert.Equal(0.5f / 1.67f, musik().volume, 3);
		Dunia.programBaru();
		Assert.Equal(0.5f, SaveValue.Instance.MusicVolume);
		Assert.Equal(0.25f, SaveValue.Instance.SoundVolume);
	}
}
