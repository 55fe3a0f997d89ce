// Replacement of the studio's catalog server: serves FOLDER as the server's pageDbMobile/ tree
// (v.2.0/products<Store>.txt, Images/<file>) and answers createXML.php's checkUpdate with a hash of
// the posted store's products file. It takes the requests that reach it as a proxy, so the game
// finds it through http_proxy=http://127.0.0.1:PORT.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public static class CatalogServer {

	public static void Main(string[] args) {
		if (args.Length != 2) {
			Console.Error.WriteLine("usage: CatalogServer FOLDER PORT");
			Environment.Exit(2);
		}
		mulai(args[0], int.Parse(args[1]));
		Console.WriteLine("Serving " + Path.GetFullPath(args[0]) + " on port " + args[1]);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener mulai(string folder, int port) {
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://+:" + port + "/");
		listener.Start();
		Task.Run(() => {
			while (listener.IsListening) {
				HttpListenerContext c;
				try { c = listener.GetContext(); } catch (Exception) { return; }
				try { jawab(c, Path.GetFullPath(folder)); } catch (Exception e) { Console.Error.WriteLine(e.Message); }
				c.Response.Close();
			}
		});
		return listener;
	}

	static void jawab(HttpListenerContext c, string folder) {
		string path = c.Request.Url.AbsolutePath;
		const string akar = "/pageDbMobile/";
		string file = null;
		if (path.StartsWith(akar)) file = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(path.Substring(akar.Length))));
		if (c.Request.HttpMethod == "POST" && path == akar + "createXML.php") {
			NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
			file = form["Request"] == "checkUpdate" ? Path.GetFullPath(Path.Combine(folder, "v.2.0", "products" + form["Store"] + ".txt")) : null;
			if (file != null && file.StartsWith(folder + "/") && File.Exists(file)) {
				kirim(c, Convert.ToHexString(SHA256.HashData(File.ReadAllBytes(file))).ToLowerInvariant());
				return;
			}
		} else if (file != null && file.StartsWith(folder + "/") && File.Exists(file)) {
			byte[] isi = File.ReadAllBytes(file);
			c.Response.OutputStream.Write(isi, 0, isi.Length);
			return;
		}
		c.Response.StatusCode = 404;
		kirim(c, "Not Found");
	}

	static void kirim(HttpListenerContext c, string teks) {
		using (StreamWriter w = new StreamWriter(c.Response.OutputStream)) w.Write(teks);
	}
}
