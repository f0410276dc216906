/*
 * Wraps Unity's Social API on the Google Play Games platform. Awake activates the platform and
 * reads the current sign-in state. Check and Login run sign-in through one-shot start and finish
 * handlers, and a successful sign-in loads achievements into a local completion cache. Two
 * encrypted preference flags decide whether Check prompts a sign-in. canUse gates every score and
 * achievement report, and a report is dropped without calling back when it is false, while the
 * leaderboard and achievement screens try a sign-in first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public sealed class SocialControl : SingletonMB<SocialControl>
{
	//===================================================================
	// Private Variables
	//===================================================================
	private const string ACCESSED = "_SOCIAL_ACCESSED";
	private const string LOGGED_IN = "_SOCIAL_LOGGED_IN";

	private System.Action onStartLogin;
	private System.Action<bool> onFinishLogin;

	private bool isInitialized = false;
	private bool isLoggedIn = false;

	/// <summary>
	/// Maps achievement id to its completed flag; it is rebuilt from the platform after each
	/// successful sign-in and also set locally by CompleteAchievement.
	/// </summary>
	private Dictionary<string, bool> achievementCompletedInfos = new Dictionary<string, bool>();
	/// <summary>
	/// 첫 접속 확인
	/// </summary>
	public bool isFirstAccess {
		get {
			// True until Check stores 1 under ACCESSED, so only the first Check on a device takes
			// the first-access path.
			return EncryptedPlayerPrefs.GetInt(ACCESSED, 0) == 1 ? false : true;
		}
	}

	/// <summary>
	/// 로그인 성공 레코드가 있음
	/// </summary>
	public bool isLogInSuccessed {
		get {
			// Reflects the last authentication result stored by _Login: 1 after a success, 0 after
			// a failure.
			return EncryptedPlayerPrefs.GetInt(LOGGED_IN, 0) == 1;
		}
	}

	//===================================================================
	// Common Methods
	//===================================================================
	public bool canUse { 
		get {
			return isInitialized && isLoggedIn ;
		}
	}
	
	public string type { 
		get {
			return canUse ? "7" : "99";
		}	
	}
	
	public string userId {
		get {
			// Falls back to the advertising identifier when not signed in, so a value is still
			// returned offline.
			return canUse ? Social.localUser.id : UnityUtil.GetAdvertisingIdentifier();
		}
	}
	
	public string userName {
		get {
			// When the platform gives no user name, a nick is built from userId, which may itself
			// be the advertising identifier.
			return canUse && !string.IsNullOrEmpty(Social.localUser.userName) ? Social.localUser.userName : ConvertUtil.CreateNick(userId);
		}
	}

	void Awake ()
	{
		if(!isInitialized) {
			// 콘솔에 로그를 출력하고자 한다면 다음을 추가합니다
			PlayGamesPlatform.DebugLogEnabled = true;

			// PlayGames 플랫폼을 활성화합니다
			PlayGamesPlatform.Activate();

			isInitialized = true;
		}

		// Re-read on every Awake so a session the platform already authenticated counts as signed
		// in without calling Login.
		isLoggedIn = Social.localUser.authenticated;
	}

	//===================================================================
	// Login
	//===================================================================
	public void RegistLoginHandle(System.Action onStartLogin,System.Action<bool> onFinishLogin)
	{
		// These handlers serve a single login attempt; _Login and the early-return paths of Check
		// and Login clear them.
		this.onStartLogin = onStartLogin;
		this.onFinishLogin = onFinishLogin;
	}

	public void ClearLoginHandle()
	{
		this.onStartLogin = null;
		this.onFinishLogin = null;
	}

	/// <summary>
	/// 소셜 플랫폼 서비스 이용이 가능한지. 첫 이용시엔 이용 의사 확인을 한다.
	/// </summary>
	public void Check (System.Action<bool> callback)
	{
		// On first access, mark it and prompt sign-in; afterwards, sign in again only if the last
		// attempt succeeded, otherwise report the current state without a prompt.
		if(isFirstAccess) {
			EncryptedPlayerPrefs.SetInt(ACCESSED, 1);
			Login(callback);
		} else if(isLogInSuccessed) {
			Login(callback);
		} else {
			ClearLoginHandle();
			callback(isLoggedIn);
		}
	}

	/// <summary>
	/// 로그인
	/// </summary>
	public void Login (System.Action<bool> callback)
	{
		if(isLoggedIn) {
			ClearLoginHandle();
			callback(true);
		} else {
			// Fires before the advertising identifier request, so a caller can show progress
			// across both that request and authentication.
			if(onStartLogin != null)
			{
				onStartLogin();
			}

			// Authentication starts only once the advertising identifier request calls back; the
			// id itself is not used here.
			UnityUtil.RequestAdvertisingIdentifier((adid)=>{
				_Login(callback);
				return;
			});
		}
	}

	private void _Login (System.Action<bool> callback)
	{
		Social.localUser.Authenticate((bool success)=>{
			isLoggedIn = Social.localUser.authenticated;
			// Persisting the result here means a declined or failed sign-in makes later Check
			// calls skip the prompt.
			EncryptedPlayerPrefs.SetInt(LOGGED_IN, isLoggedIn ? 1 : 0);

			if(onFinishLogin != null)
			{
				onFinishLogin(isLoggedIn && success);
			}

			// Handlers are cleared before the caller's callback runs, so handlers registered
			// inside that callback stay in place.
			ClearLoginHandle();

			if(isLoggedIn && success) {
				Social.LoadAchievements(HandleAchievementsLoaded);
			}

			callback(isLoggedIn && success);
			return;
		});
	}

	//===================================================================
	// Logout
	//===================================================================
	public void Logout ()
	{
		// Signs out only an authenticated user; the stored LOGGED_IN flag stays at 1, so a later
		// Check still attempts a sign-in.
		if(Social.localUser.authenticated) {
			((PlayGamesPlatform) Social.Active).SignOut();
			isLoggedIn = false;
		}
	}

	//===================================================================
	// Achievement
	//===================================================================
	public bool IsAchievementCompleted(string _id)
	{
		if( !achievementCompletedInfos.ContainsKey(_id) )
		{
			return false;
		}

		return achievementCompletedInfos[_id];
	}

	/// <summary>
	/// A null array leaves the cache as it was; otherwise the cache is cleared and refilled from
	/// the platform's list.
	/// </summary>
	void HandleAchievementsLoaded (IAchievement[] _achievements)
	{
		if( _achievements == null )
		{
			return ;
		}
		
		achievementCompletedInfos.Clear();

		for(int i=0; i <_achievements.Length; ++i)
		{
			SetAchievementComleteInfo( _achievements[i].id , _achievements[i].completed );
			Debug.Log(string.Format("[jdoe] Achievement - ID: {0}, Completed: {1}, Progress: {2}", 
			                        _achievements[i].id, _achievements[i].completed, _achievements[i].percentCompleted));
		}
	}

	private void SetAchievementComleteInfo( string _id , bool _completed )
	{
		if( achievementCompletedInfos.ContainsKey(_id) )
		{
			achievementCompletedInfos[_id] = _completed;
		}
		else
		{
			achievementCompletedInfos.Add( _id, _completed );
		}
	}

	public void SetScore (string id, int score, System.Action<bool> callback = null)
	{
		if (!canUse || string.IsNullOrEmpty(id)) {
			return;
		}

		Social.ReportScore(score, id, (success)=>{
			if(callback != null) {
				callback(success);
			}
		});
	}

	public void ShowLeaderboard (System.Action<bool> callback = null)
	{
		if (canUse) {
			// The callback gets true right after the UI is requested, not after it closes.
			Social.ShowLeaderboardUI();
			if (callback != null) {	
				callback(true);
			}
		} else {
			Login((bool success)=>{
				if(success) {
					Social.ShowLeaderboardUI();
				}
				
				if(callback != null) {	
					callback(success);
				}
			});
		}
	}

	public void CompleteAchievement( string _id )
	{
		// The local cache is marked completed even when canUse is false and the progress report is
		// skipped.
		instance.SetAchievement( _id, 100.0f );
		SetAchievementComleteInfo( _id ,true );
	}

	public void SetAchievement (string id, float current, System.Action<bool> callback = null)
	{
		if (!canUse || string.IsNullOrEmpty(id)) {
			return;
		}

		Social.ReportProgress(id, current, (success)=>{
			if(callback != null) {
				callback(success);
			}
		});
	}

	public void ShowAchievements (System.Action<bool> callback = null)
	{
		if (canUse) {
			Social.ShowAchievementsUI();
			if (callback != null) {	
				callback(true);
			}
		} else {
			Login((bool success)=>{
				if(success) {
					Social.ShowAchievementsUI();
				}
				
				if(callback != null) {	
					callback(success);
				}
			});
		}
	}
}
