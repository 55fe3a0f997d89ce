using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new start of the program for each test.</summary>
static class Dunia {
	public static List<string> log = new List<string>();
	public static readonly string sample = Path.GetFullPath(AppContext.BaseDirectory + "../../../../stubs/CatalogServer/sample");
	static int port;

	public static void mulai() {
		foreach (string f in Directory.GetFiles(Application.persistentDataPath, "*", SearchOption.AllDirectories)) File.Delete(f);
		TcpListener bebas = new TcpListener(IPAddress.Loopback, 0);
		bebas.Start();
		port = ((IPEndPoint)bebas.LocalEndpoint).Port;
		bebas.Stop();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
		mulaiLagi();
	}

	/// <summary>The program started anew, its files kept.</summary>
	public static void mulaiLagi() {
		Engine.Reset();
		log.Clear();
		Engine.report = log.Add;
		programBaru();
		Katalog_Base.buildSaveStructure = true;
		Katalog_Base.doUpdateNews = true;
		Katalog_Base.newsUpdate = false;
		Katalog_Base.showTipsDialog = true;
		Katalog_Base.conProblem = null;
		Katalog_GameSaveLoad._StoreAppData = null;
		KatalogPrefab.showKatalog = false;
		TipsDialog.isDestroy = false;
	}

	/// <summary>The singletons are made anew, as when the program starts again.</summary>
	public static void programBaru() {
		foreach (Type t in new[] { typeof(SaveValue), typeof(GlobalInstance) }) {
			t.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}
	}

	/// <summary>The catalog server's replacement, on the port the game's proxy setting names.</summary>
	public static HttpListener server(string folder) {
		return CatalogServer.mulai(folder, port);
	}

	/// <summary>A copy of the sample folder for the server, with a file or more changed.</summary>
	public static string salinan(string nama) {
		string folder = Path.Combine(Path.GetTempPath(), nama);
		foreach (string f in Directory.GetFiles(sample, "*", SearchOption.AllDirectories)) {
			Directory.CreateDirectory(Path.GetDirectoryName(folder + f.Substring(sample.Length)));
			File.Copy(f, folder + f.Substring(sample.Length), true);
		}
		return folder;
	}

	/// <summary>The program started and run through both logos to the main menu.</summary>
	public static void sampaiMenu() {
		mulai();
		Adegan.pasang();
		Adegan.jalan(16);
	}

	public static void klik(string nama, float detik = 1) {
		Assert.True(UIManager.instance.Tap(Adegan.cari<UIButton>(nama)));
		Adegan.jalan(detik);
	}
}
