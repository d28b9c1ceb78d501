// Replacement for the cross-promotion server that the game asks for its banner:
// GET /cross/?title=T&platform=P&lang=L answers "imageUrl|link" for an app in apps.txt other than T
// (an empty body when there is none); the link is the store link for the platform, and the image is
// served from images/ under the request's own host.
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace CrossPromo
{
	public static class Server
	{
		public static WebApplication Build(string[] args)
		{
			WebApplication app = WebApplication.Create(args);
			string folder = AppContext.BaseDirectory;
			string[][] apps = File.ReadAllLines(Path.Combine(folder, "apps.txt"))
				.Where(line => line.Length > 0 && !line.StartsWith("#"))
				.Select(line => line.Split('|'))
				.ToArray();

			app.MapGet("/cross/", (HttpRequest request, string title, string platform) =>
			{
				string[][] others = apps.Where(promoted => promoted[0] != title).ToArray();
				if (others.Length == 0)
					return string.Empty;
				string[] promoted = others[Random.Shared.Next(others.Length)];
				string link = platform == "ios" ? "itms-apps://itunes.apple.com/app/id" + promoted[2] : "market://details?id=" + promoted[1];
				return "https://" + request.Host + "/images/" + promoted[3] + "|" + link;
			});
			app.MapGet("/images/{file}", (string file) =>
			{
				string path = Path.Combine(folder, "images", Path.GetFileName(file));
				return File.Exists(path) ? Results.File(path, path.EndsWith(".png") ? "image/png" : "image/jpeg") : Results.NotFound();
			});
			return app;
		}

		public static void Main(string[] args)
		{
			Build(args).Run();
		}
	}
}
