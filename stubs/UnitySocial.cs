// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: forwards to the active platform
// (the sign-in stand-in, once activated).
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		string userName { get; }
		void Authenticate( Action<bool> callback );
	}
	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
	}
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress( string id, double value, Action<bool> callback );
		void ReportScore( long score, string board, Action<bool> callback );
		void LoadAchievements( Action<IAchievement[]> callback );
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;
	public static class Social
	{
		/// <summary>
		/// Null until something sets it, so every call through Social throws before then; Unity
		/// falls back to a built-in local platform.
		/// </summary>
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress( string id, double value, Action<bool> cb ) { Active.ReportProgress( id, value, cb ); }
		public static void ReportScore( long score, string board, Action<bool> cb ) { Active.ReportScore( score, board, cb ); }
		public static void LoadAchievements( Action<IAchievement[]> cb ) { Active.LoadAchievements( cb ); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}
