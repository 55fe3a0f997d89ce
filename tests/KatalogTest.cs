/*
 * Exercises the game catalog and the news panel against a local HttpListener that Dunia.server
 * starts over a folder of catalog files. Results are read from the "_ProductImage" sprites'
 * textures, the frames of "_Loading" and the "OpenURL " lines that Dunia.log records. During the
 * studio logo the catalog file is downloaded into Application.persistentDataPath and parsed into
 * Katalog_GameSaveLoad._StoreAppData. The menu's newsUpdate badge follows that data: it sits at z
 * 799 while news is unseen and at z 1000 once it is hidden.
 */
using System.IO;
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

public class KatalogTest {

	/// <summary>
	/// Drops the 8-character "OpenURL " prefix, leaving the opened addresses in the order they were
	/// opened.
	/// </summary>
	static string[] url() {
		return Dunia.log.Where(l => l.StartsWith("OpenURL ")).Select(l => l.Substring(8)).ToArray();
	}

	static bool[] ikon() {
		// The cast to bool is true for each icon whose material has a texture, so false marks an
		// icon that never arrived.
		return Engine.objects.Where(g => g.name == "_ProductImage").Select(g => (bool)g.GetComponent<exSprite>().renderer.material.mainTexture).ToArray();
	}

	[Fact]
	public void The_catalog_lists_the_other_games_and_opens_their_links() {
		Dunia.sampaiMenu();
		string images = Application.persistentDataPath + "/images/";
		Directory.CreateDirectory(images);
		// old.png is a stale image that opening the catalog must remove while it stores the
		// downloaded icons.
		File.WriteAllText(images + "old.png", "");
		using (HttpListener s = Dunia.server(Dunia.sample)) {
			Dunia.klik("more(Clone)", 3);
		}
		Assert.False(File.Exists(images + "old.png"));
		Assert.True(File.Exists(images + "sheep.png"));
		Assert.Equal(new[] { true, true }, ikon());

		// Two taps on product_1 and one on product_0 log exactly one address each, product_1's
		// first.
		Dunia.klik("product_1", 0);
		Dunia.klik("product_1", 1.2f);
		Dunia.klik("product_0", 0);
		Assert.Equal(new[] { "http://www.catalog-server.example/games/cloud", "http://www.catalog-server.example/games/sheep" }, url());

		Dunia.klik("Back");
		Assert.Equal("Main - Screen", Application.loadedLevelName);
		// The server is already closed here, so both icons must come from the images stored on the
		// first visit.
		Dunia.klik("more(Clone)", 3);
		Assert.Equal(new[] { true, true }, ikon());
	}

	/// <summary>Through both logos to the main menu, with the server on that folder.</summary>
	static float lencanaMenu(string folder) {
		using (HttpListener s = Dunia.server(folder)) {
			Adegan.pasang();
			Adegan.jalan(16);
		}
		// The server closes after the 16 s, so the catalog data must be loaded within that time.
		Assert.NotNull(Katalog_GameSaveLoad._StoreAppData);
		return Adegan.cari<UIButton>("newsUpdate").transform.position.z;
	}

	[Fact]
	public void The_news_panel_shows_the_news_and_its_badge_goes_away() {
		Dunia.mulai();
		Assert.Equal(799, lencanaMenu(Dunia.sample));

		Dunia.klik("tombolNews");
		Assert.Equal(261, Adegan.cari<UIButton>("tombolNews").transform.localPosition.y);
		Assert.Equal(1000, Adegan.cari<UIButton>("newsUpdate").transform.position.z);
		SpriteText[] teks = GameObject.Find("product_0").GetComponentsInChildren<SpriteText>();
		Assert.Equal(new[] { "New levels!", "Twenty more boxes to push", "Free for everyone" }, teks.Select(t => t.Text));
		Assert.Equal(new[] { "bold", null, null }, teks.Select(t => t.font?.name));
		Dunia.klik("product_0", 0);
		Assert.Equal(new[] { "http://www.catalog-server.example/news/levels" }, url());

		// A second tap on tombolNews closes the panel and destroys its product objects.
		Dunia.klik("tombolNews");
		Assert.Null(GameObject.Find("product_0"));
		// The dates seen are kept: on the next start the badge stays away.
		Dunia.mulaiLagi();
		Assert.Equal(1000, lencanaMenu(Dunia.sample));
	}

	[Fact]
	public void Without_news_the_menu_shows_no_badge() {
		string folder = Dunia.salinan("katalog-tanpa-berita");
		string file = folder + "/v.2.0/productsPlayStore.txt";
		// Switching every news flag off in a copied folder leaves nothing unseen, so the badge
		// starts hidden at z 1000.
		File.WriteAllText(file, File.ReadAllText(file).Replace("<productNews>true", "<productNews>false"));
		Dunia.mulai();
		Assert.Equal(1000, lencanaMenu(folder));
	}

	[Fact]
	public void The_studio_logo_fetches_the_catalog_in_the_background() {
		Dunia.mulai();
		using (HttpListener s = Dunia.server(Dunia.sample)) {
			Adegan.pasang();
			Adegan.jalan(10.5f);
		}
		Assert.Equal("Logo - Maximize", Application.loadedLevelName);
		// At 10.5 s the studio logo is still showing, yet the stored file already matches the
		// served one exactly, parses to four products and has left buildSaveStructure false.
		Assert.Equal(File.ReadAllText(Dunia.sample + "/v.2.0/productsPlayStore.txt"), File.ReadAllText(Application.persistentDataPath + "/productsPlayStore.txt"));
		Assert.Equal(4, Katalog_GameSaveLoad._StoreAppData.productList.Length);
		Assert.False(Katalog_Base.buildSaveStructure);

		// At the next start the server answers the check, then the file's download fails: the file kept is used.
		string folder = Dunia.salinan("katalog-putus");
		Dunia.mulaiLagi();
		using (HttpListener s = Dunia.server(folder)) {
			Adegan.pasang();
			KatalogUpdate k = null;
			// Steps one frame at a time until KatalogUpdate holds its wwwReturnSQL answer. Only
			// then is the served file deleted, so the check succeeds and just the download after
			// it fails.
			while (k?.wwwReturnSQL == null) {
				Engine.Step();
				k = Adegan.cari<KatalogUpdate>("KatalogUpdate");
			}
			File.Delete(folder + "/v.2.0/productsPlayStore.txt");
			Adegan.jalan(1);
		}
		Assert.Equal(File.ReadAllText(Dunia.sample + "/v.2.0/productsPlayStore.txt"), File.ReadAllText(Application.persistentDataPath + "/productsPlayStore.txt"));
		Assert.Equal(4, Katalog_GameSaveLoad._StoreAppData.productList.Length);
	}

	[Fact]
	public void An_icon_the_server_lacks_marks_the_items_still_loading_as_broken() {
		Dunia.sampaiMenu();
		string folder = Dunia.salinan("katalog-rusak");
		// Removing sheep.png makes one icon request fail, and both items still loading end with no
		// texture and loading frame 3.
		File.Delete(folder + "/Images/sheep.png");
		using (HttpListener s = Dunia.server(folder)) {
			Dunia.klik("more(Clone)", 3);
		}
		Assert.Equal(new[] { false, false }, ikon());
		Assert.Equal(new[] { 3, 3 }, Engine.objects.Where(g => g.name == "_Loading").Select(g => g.GetComponent<UIButtonMaxi>().GetCurrentFrame()));
	}

	[Fact]
	public void Without_the_server_the_catalog_says_so() {
		Dunia.sampaiMenu();
		Dunia.klik("more(Clone)", 3);
		// With no server running, ConnectionProblem is shown with its message and no product
		// objects are created.
		SpriteText masalah = Adegan.cari<SpriteText>("ConnectionProblem");
		Assert.False(masalah.hidden);
		Assert.Equal("The game catalog could not be reached.", masalah.Text);
		Assert.Null(GameObject.Find("product_0"));
	}
}
