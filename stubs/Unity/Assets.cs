// Stand-in of Unity's Application, Resources, WWW and WWWForm. Resources come from prefabs written
// as Resources/<path>.json beside the binaries; a path with no such file gives a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine {

	public static class Application {
		public static readonly string dataPath = AppContext.BaseDirectory.TrimEnd('/');
		public static readonly string persistentDataPath = Directory.CreateDirectory(dataPath + "/persistent").FullName;
		/// <summary>
		/// This stub always reports LinuxPlayer, whatever machine runs it, while Unity reports the
		/// platform it actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Set by the host: builds a scene once the old one is gone.</summary>
		public static Action<string> buildScene;

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		/// <summary>
		/// OpenURL and Quit only write a report line here, whereas Unity opens the address or ends
		/// the player.
		/// </summary>
		public static void OpenURL(string url) { Engine.report("OpenURL " + url); }
		public static void Quit() { Engine.report("Quit"); }
	}

	public static class Resources {
		internal static Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static Object Load(string path, Type type) {
			GameObject g;
			if (!loaded.TryGetValue(path, out g)) loaded[path] = g = read(path);
			if (type == typeof(GameObject)) return g;
			return g.GetComponent(type) ?? g.AddComponent(type);
		}
		/// <summary>
		/// The body is empty here, while Unity frees assets that nothing references any more.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		static GameObject read(string path) {
			string folder = Application.dataPath + "/Resources/";
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories)
				.FirstOrDefault(f => string.Equals(f.Substring(folder.Length), path + ".json", StringComparison.OrdinalIgnoreCase)) : null;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			// A missing prefab gives an empty GameObject outside the scene, whereas Unity's
			// Resources.Load returns null.
			if (file == null) return new GameObject(name, false);
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file))) return build(name, doc.RootElement);
		}

		/// <summary>A prefab: components by type name with the public fields that differ, and children.</summary>
		static GameObject build(string name, JsonElement e) {
			GameObject g = new GameObject(name, false);
			JsonElement list;
			if (e.TryGetProperty("components", out list)) {
				foreach (JsonElement c in list.EnumerateArray()) {
					string typeName = c.GetProperty("type").GetString();
					Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == typeName);
					Component k = g.GetComponent(type) ?? g.AddComponent(type);
					foreach (JsonProperty f in c.EnumerateObject().Where(f => f.Name != "type")) {
						FieldInfo field = type.GetField(f.Name);
						field.SetValue(k, f.Value.Deserialize(field.FieldType, options));
					}
				}
			}
			if (e.TryGetProperty("children", out list)) {
				foreach (JsonElement c in list.EnumerateArray()) build(c.GetProperty("name").GetString(), c).transform.parent = g.transform;
			}
			return g;
		}
	}

	/// <summary>Synchronous: done as soon as it is made. http(s) goes through HttpClient, so http_proxy applies.</summary>
	public class WWW : IDisposable {
		public string error;
		internal byte[] bytes = new byte[0];
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return new Texture2D(bytes); } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form) {
			try {
				if (url.StartsWith("file://")) {
					bytes = File.ReadAllBytes(url.Substring("file://".Length));
					return;
				}
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }) {
					HttpResponseMessage r = form == null ? client.GetAsync(url).Result : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
					bytes = r.Content.ReadAsByteArrayAsync().Result;
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}
		public void Dispose() { }
	}

	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}
}
