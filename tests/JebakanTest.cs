/*
 * Drives the box-pushing level scene and the level editor through Main_Script, and checks its
 * hazard rules in map, mapObj, the swine's sprite frame, the lose flag and the ACHIEVEMENT slots.
 * mainkan loads a scene and must run before cariMain, which stores that scene's Main_Script in the
 * static main that every helper and assertion reads. dimulai counts scene loads by the "Scene
 * PushTheBox - Game" lines in Dunia.log. After a catch the scene reloads, so cariMain has to run
 * again to reach the new controller.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JebakanTest {

	static Main_Script main;

	/// <summary>
	/// Gives the scene 0.1 s after LoadLevel so the level exists before cariMain looks up the
	/// "Controller" object.
	/// </summary>
	static void mainkan(string adegan = "PushTheBox - Game") {
		Dunia.mulai();
		Adegan.pasang();
		Application.LoadLevel(adegan);
		Adegan.jalan(0.1f);
		cariMain();
	}

	static void cariMain() {
		main = GameObject.Find("Controller").GetComponent<Main_Script>();
	}

	/// <summary>
	/// Teleports the swine to the position main.posisi gives for that row and column, with 600 as
	/// the third argument, so it lands on the cell without a move.
	/// </summary>
	static void pindahSwine(int baris, int kolom) {
		main.swine.transform.position = main.posisi(baris, kolom, 600);
	}

	static int dimulai() {
		return Dunia.log.Count(l => l == "Scene PushTheBox - Game");
	}

	[Fact]
	public void A_character_in_a_thorn_cell_is_caught_and_the_level_restarts() {
		mainkan();
		// The idle level runs 3.5 s with a single load and achievement 16 still unset, so any
		// catch that follows comes from the move below.
		Adegan.jalan(3.5f);
		Assert.Equal(1, dimulai());
		Assert.False(SaveValue.Instance.ACHIEVEMENT[16]);

		UIButtonMaxi swine = main.swine;
		pindahSwine(2, 3);
		Adegan.jalan(0.6f);
		Assert.True(main.lose);
		Assert.Equal(7, swine.GetCurrentFrame());
		Assert.True(SaveValue.Instance.ACHIEVEMENT[16]);
		Assert.Equal(2, dimulai());

		// The catch reloaded the scene, so main still points at the old controller until it is
		// looked up again.
		cariMain();
		swine = main.swine;
		pindahSwine(3, 2);
		Adegan.jalan(3.5f);
		Assert.Equal(7, swine.GetCurrentFrame());
		Assert.Equal(3, dimulai());
	}

	[Fact]
	public void The_fire_melts_the_ice_that_slides_in_and_burns_a_character_in_reach() {
		mainkan();
		GameObject api = GameObject.Find("api");
		Adegan.jalan(9);
		Assert.Null(GameObject.Find("es"));
		Assert.Equal(4, main.map[3, 5]);
		Assert.Same(api, main.mapObj[3, 5]);

		// dimulai ends at 3: one load from mainkan, this manual reload, and one restart after the
		// burn.
		Application.LoadLevel("PushTheBox - Game");
		Adegan.jalan(0.1f);
		cariMain();
		UIButtonMaxi swine = main.swine;
		pindahSwine(3, 5);
		Adegan.jalan(0.5f);
		Assert.Equal(11, swine.GetCurrentFrame());
		Assert.True(SaveValue.Instance.ACHIEVEMENT[17]);
		Assert.Equal(3, dimulai());
	}

	[Fact]
	public void The_fan_blows_the_waiting_box_up_to_the_wall_when_the_thorns_go_down() {
		mainkan();
		GameObject kotak = GameObject.Find("kotak");
		Adegan.jalan(5.5f);
		Assert.Same(kotak, main.mapObj[2, 3]);

		Adegan.jalan(1.2f);
		Assert.Equal(128, kotak.transform.position.y);
		Assert.Same(kotak, main.mapObj[1, 3]);
		Assert.Equal(2, main.map[1, 3]);
		Assert.Equal(6, main.map[2, 3]);
		Assert.Equal("duri", main.mapObj[2, 3].name);
	}

	[Fact]
	public void Only_fire_holes_thorns_and_wolves_are_dangerous() {
		mainkan();
		killerObj_script api = GameObject.Find("api").GetComponent<killerObj_script>();
		// Clears the three flags before each type so every result stands alone. Traced results: 4
		// sets only foundFire, 6 only foundThorn, 5 and 10 only dead, and 3 sets none.
		string[] hasil = new[] { 4, 5, 6, 10, 3 }.Select(type => {
			main.foundFire = main.foundThorn = main.dead = false;
			api.dangerous(type);
			return "" + main.foundFire + main.foundThorn + main.dead;
		}).ToArray();
		Assert.Equal(new[] { "TrueFalseFalse", "FalseFalseTrue", "FalseTrueFalse", "FalseFalseTrue", "FalseFalseFalse" }, hasil);
	}

	[Fact]
	public void In_the_level_editor_a_tap_removes_a_grid_piece_and_the_palette_makes_one() {
		mainkan("Level Editor");

		// Tapping the thorn at row 2, column 3 empties that cell in both grids and leaves the duri
		// list empty.
		Dunia.klik("duri", 0.1f);
		Assert.Null(GameObject.Find("duri"));
		Assert.Equal(0, main.map[2, 3]);
		Assert.Null(main.mapObj[2, 3]);
		Assert.Empty(main.duri);

		// The new piece goes to the first free cell, 0,0, placed at (-384, 256, 700) and added to
		// duri.
		Dunia.klik("paletDuri", 0.1f);
		Assert.Equal(6, main.map[0, 0]);
		Assert.Equal("paletDuri(Clone)", main.mapObj[0, 0].name);
		Assert.Equal(new Vector3(-384, 256, 700), main.mapObj[0, 0].transform.position);
		Assert.Single(main.duri);
	}
}
