// Stand-in for the Unity engine's PlayerPrefs (kept in a file under GAME_DATA_DIR) and WWW (a real
// HTTP GET). The setting WWW_REDIRECT (host:port on this machine) sends every request there,
// keeping its path, query and Host header.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static string FilePath { get { return Path.Combine(Application.dataPath, "prefs.txt"); } }

		private static Dictionary<string, string> Read()
		{
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] pair = line.Split('\t');
					if (pair.Length == 2)
						prefs[pair[0]] = pair[1];
				}
			return prefs;
		}

		public static string GetString(string key, string defaultValue)
		{
			return Read().TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			Directory.CreateDirectory(Application.dataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in prefs)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}

	/// <summary>
	/// The request is made when the WWW is made, so it is done by the time a coroutine yields it.
	/// On failure text is empty.
	/// </summary>
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private readonly byte[] data = new byte[0];

		public WWW(string url)
		{
			Uri uri = new Uri(url);
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, uri);
			string redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
			if (!string.IsNullOrEmpty(redirect))
			{
				request.RequestUri = new Uri("http://" + redirect + uri.PathAndQuery);
				request.Headers.Host = uri.Authority;
			}
			try
			{
				using (HttpResponseMessage response = client.Send(request))
					if (response.IsSuccessStatusCode)
						data = response.Content.ReadAsByteArrayAsync().Result;
			}
			catch (Exception e)
			{
				Debug.LogWarning("WWW " + url + ": " + e.Message);
			}
		}

		public string text { get { return Encoding.UTF8.GetString(data); } }

		public Texture2D texture
		{
			get
			{
				Texture2D texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
				texture.LoadImage(data);
				return texture;
			}
		}
	}
}
