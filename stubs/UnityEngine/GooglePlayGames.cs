// Stand-in for the sign-in service: the engine's Social API (UnityEngine.Social) and the Google Play
// Games plug-in (GooglePlayGames.PlayGamesPlatform). Sign-in succeeds; achievements and the best
// score of each leaderboard are recorded, and the two Show…UI calls print them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		private readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		private readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static PlayGamesPlatform Instance { get; private set; }

		public static void Activate()
		{
			if (Instance == null)
				Instance = new PlayGamesPlatform();
			Social.Active = Instance;
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			// Sign-in always succeeds and calls back at once in this stub. The real plug-in signs
			// in asynchronously and can report failure.
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements[achievementID] = progress;
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			// Only the highest score per board is kept, locally. The real platform submits each
			// score to the service.
			if (!scores.TryGetValue(board, out long best) || score > best)
				scores[board] = score;
			callback(true);
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("Achievements: " + achievements.Count);
			foreach (KeyValuePair<string, double> achievement in achievements)
				Console.WriteLine("  " + achievement.Key + " " + achievement.Value + "%");
		}

		public void ShowLeaderboardUI(string board)
		{
			Console.WriteLine("Leaderboard " + board + ": " + (scores.TryGetValue(board, out long best) ? best.ToString() : "no score"));
		}
	}
}
