// Stand-ins for the outside SDKs: Heyzap ads, Google Play Games sign-in, Flurry and AppsFlyer
// analytics, and the cross-promotion plug-in. None reaches a service: each call is logged, and
// answers go back through the callbacks the game passes. An ad is "available" once fetched; showing
// one runs its listener through show and hide (a rewarded one reports a complete view).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		public static void Start( string publisherId, int flags ) { Debug.Log( "HeyzapAds.Start" ); }
		public static void ShowMediationTestSuite() { Debug.Log( "HeyzapAds.ShowMediationTestSuite" ); }
	}

	public class HZAdKind
	{
		public delegate void AdDisplayListener( string state, string tag );
		internal AdDisplayListener listener;
		internal bool fetched;
		private readonly string kind;
		internal HZAdKind( string kind ) { this.kind = kind; }
		internal void Fetch() { Debug.Log( kind + ".Fetch" ); fetched = true; }
		internal void Show( params string[] states )
		{
			Debug.Log( kind + ".Show" );
			if( !fetched ) { listener?.Invoke( "failed", "" ); return; }
			foreach( var s in states ) listener?.Invoke( s, "" );
			Fetch();
		}
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener( string state, string tag );
		internal static readonly HZAdKind ad = new HZAdKind( "HZInterstitialAd" );
		public static void Fetch() { ad.Fetch(); }
		public static bool IsAvailable() { return ad.fetched; }
		public static void Show() { ad.Show( "show", "hide" ); }
		public static void SetDisplayListener( AdDisplayListener l ) { ad.listener = ( s, t ) => l( s, t ); }
	}

	public static class HZVideoAd
	{
		internal static readonly HZAdKind ad = new HZAdKind( "HZVideoAd" );
		public static void Fetch() { ad.Fetch(); }
		public static bool IsAvailable() { return ad.fetched; }
		public static void Show() { ad.Show( "show", "hide" ); }
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener( string state, string tag );
		internal static readonly HZAdKind ad = new HZAdKind( "HZIncentivizedAd" );
		public static void Fetch() { ad.Fetch(); }
		public static bool IsAvailable() { return ad.fetched; }
		public static void Show() { ad.Show( "show", "incentivized_result_complete", "hide" ); }
		public static void SetDisplayListener( AdDisplayListener l ) { ad.listener = ( s, t ) => l( s, t ); }
	}

	public class HZBannerShowOptions { public string Position; }

	public static class HZBannerAd
	{
		public delegate void AdDisplayListener( string state, string tag );
		private static AdDisplayListener listener;
		public static bool showing;
		public static void ShowWithOptions( HZBannerShowOptions o ) { Debug.Log( "HZBannerAd.ShowWithOptions " + o.Position ); showing = true; listener?.Invoke( "loaded", "" ); }
		public static void Hide() { Debug.Log( "HZBannerAd.Hide" ); showing = false; }
		public static void SetDisplayListener( AdDisplayListener l ) { listener = l; }
	}
}

namespace GooglePlayGames
{
	// The sign-in stand-in: Authenticate succeeds as a local player; scores and achievements are kept in memory.
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }
		private readonly LocalUser user = new LocalUser();
		public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static PlayGamesPlatform Activate()
		{
			Debug.Log( "PlayGamesPlatform.Activate" );
			Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}
		public ILocalUser localUser { get { return user; } }
		public void SignOut() { Debug.Log( "PlayGamesPlatform.SignOut" ); user.authenticated = false; }
		public void ReportProgress( string id, double value, Action<bool> callback ) { Debug.Log( "ReportProgress " + id + " " + value ); progress[id] = value; callback( user.authenticated ); }
		public void ReportScore( long score, string board, Action<bool> callback ) { Debug.Log( "ReportScore " + board + " " + score ); scores[board] = score; callback( user.authenticated ); }
		/// <summary>
		/// Only achievements already sent through ReportProgress come back here, while Google Play
		/// Games returns every achievement defined for the game.
		/// </summary>
		public void LoadAchievements( Action<IAchievement[]> callback )
		{
			var list = new List<IAchievement>();
			foreach( var p in progress ) list.Add( new Achievement { id = p.Key, percentCompleted = p.Value, completed = p.Value >= 100 } );
			callback( list.ToArray() );
		}
		public void ShowAchievementsUI() { Debug.Log( "ShowAchievementsUI" ); }
		public void ShowLeaderboardUI() { Debug.Log( "ShowLeaderboardUI" ); }

		private class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string id { get { return authenticated ? "local-player" : "0"; } }
			public string userName { get { return authenticated ? "Player" : ""; } }
			public void Authenticate( Action<bool> callback ) { Debug.Log( "Social.localUser.Authenticate" ); authenticated = true; callback( true ); }
		}
		private class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get; set; }
		}
	}
}

namespace Analytics
{
	public enum LogLevel { All, Debug, Info, Warn, Error }
	public class Flurry
	{
		public static readonly Flurry Instance = new Flurry();
		public readonly List<string> events = new List<string>();
		/// <summary>
		/// The level is ignored in this stub, while Flurry uses it to filter its own logging.
		/// </summary>
		public void SetLogLevel( LogLevel l ) { }
		public void StartSession( string androidKey, string iosKey ) { Debug.Log( "Flurry.StartSession" ); }
		public void LogEvent( string name ) { events.Add( name ); Debug.Log( "Flurry.LogEvent " + name ); }
		public void LogEvent( string name, Dictionary<string, string> param )
		{
			events.Add( name );
			Debug.Log( "Flurry.LogEvent " + name + " " + string.Join( ",", param ) );
		}
	}
}

public static class AppsFlyer
{
	public static void setAppsFlyerKey( string key ) { Debug.Log( "AppsFlyer.setAppsFlyerKey" ); }
	public static void setAppID( string id ) { Debug.Log( "AppsFlyer.setAppID" ); }
	public static void init( string key, string callbackObject ) { Debug.Log( "AppsFlyer.init " + callbackObject ); }
}

// The cross-promotion plug-in: has no promotions to show here, so each call is only logged.
public class ZplayPromoSdkPlugin : MonoBehaviour
{
	public void ShowInterstitial() { Debug.Log( "ZplayPromoSdkPlugin.ShowInterstitial" ); }
	public void ShowIconTitle() { Debug.Log( "ZplayPromoSdkPlugin.ShowIconTitle" ); }
	public void RemoveIconTitle() { Debug.Log( "ZplayPromoSdkPlugin.RemoveIconTitle" ); }
}
