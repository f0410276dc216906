/*
 * Static front over EncryptedPlayerPrefs for all saved player data: settings, counters, prices,
 * owned characters and the queue of characters waiting to be presented. Most counter setters read
 * the stored value first and write and dispatch a GameEventType on the event bus only when it
 * changes, which lets listeners react to progress. Init fills the table that maps each unlock
 * condition to its counter, so it must run before GetGameEventValue. Owned characters and the
 * queue are stored as whole int arrays and rewritten on each change.
 */
using System.Collections.Generic;
using System;

// ユーザーデータ
public class UserStorage {
	/// <summary>
	/// A 12-hour format with an AM/PM designator, so parsing must use the same pattern.
	/// </summary>
	public static readonly string TIME_FORMAT = "MM/dd/yyyy hh:mm:ss tt";
	
	// ヒント
	public static int Hint {
		get {
			return EncryptedPlayerPrefs.GetInt( "User.Hint" , 0 );
		}
		set {
			// Assigning the same count again neither writes nor raises ChangeHintCount.
			if ( Hint != value ) {
				EncryptedPlayerPrefs.SetInt( "User.Hint" , value );
				
				// 変化イベント
				Qualetro.EventBusSystem.EventBus.Dispatch< Qualetro.GameEventType >( Qualetro.GameEventType.ChangeHintCount );
			}
		}
	}

	// 広告の有無
	public static bool NoAds {
		get {
			return EncryptedPlayerPrefs.GetBool( "User.NoAds" , false );
		}
		set {
			if ( NoAds != value ) {
				EncryptedPlayerPrefs.SetBool( "User.NoAds" , value );
				
				// 変化イベント
				Qualetro.EventBusSystem.EventBus.Dispatch< Qualetro.GameEventType >( Qualetro.GameEventType.ChangeNoAds );
			}
		}
	}
	
	// 出席ボーナスが初めてかどうか.
	public static bool FirstAttendance {
		get {
			return EncryptedPlayerPrefs.GetBool( "FirstAttendance" , true );
		}
		set {
			EncryptedPlayerPrefs.SetBool( "FirstAttendance" , value );
		}
	}
	
	// プレイ年
	public static int RunTimeYear {
		get {
			// Until a year is stored, the current year is returned, so the first read always
			// matches today.
			return EncryptedPlayerPrefs.GetInt( "User.RunTimeYear" , DateTime.Now.Year );
		}
		set {
			EncryptedPlayerPrefs.SetInt( "User.RunTimeYear" , value );
		}		
	}

	// プレイ日
	public static int RunTimeDay {
		get {
			return EncryptedPlayerPrefs.GetInt( "User.RunTimeDay" , DateTime.Now.DayOfYear );
		}
		set {
			EncryptedPlayerPrefs.SetInt( "User.RunTimeDay" , value );
		}		
	}

	// タイトルからの報酬獲得時刻の保存とアクセッサ
	public static string RewardedTimeFromTitle {
		get {
			return EncryptedPlayerPrefs.GetString( "RTFromTitle" , string.Empty );
		}
		set {
			// A change is detected by string comparison; it triggers both the save and
			// ChangeRewardedTimeFromTitle.
			if ( RewardedTimeFromTitle.CompareTo( value ) != 0 ) {
				EncryptedPlayerPrefs.SetString( "RTFromTitle" , value );
				
				// 変化イベント
				Qualetro.EventBusSystem.EventBus.Dispatch< Qualetro.GameEventType >( Qualetro.GameEventType.ChangeRewardedTimeFromTitle );
			}
		}
	}

	// クリアしてる
	public static int ClearNum {
		get {
			return EncryptedPlayerPrefs.GetInt( "ClearNum" , 0 );
		}
		set {
			EncryptedPlayerPrefs.SetInt( "ClearNum" , value );
		}
	}
	
	// 現在レベル
	public static int CurLevel {
		get {
			return EncryptedPlayerPrefs.GetInt( "User.CurLevel" , 0 );
		}
		set {
			EncryptedPlayerPrefs.SetInt( "User.CurLevel" , value );
		}		
	}
	
	// 開放されているレベル
	public static int OpenLevel {
		get {
			return EncryptedPlayerPrefs.GetInt( "User.OpenLevel" , 0 );
		}
		set {
			if ( value != OpenLevel ) {
				EncryptedPlayerPrefs.SetInt( "User.OpenLevel" , value );
				// 0 stored means the first level is open, so the event carries the count of open
				// levels, matching GetGameEventValue_OpenLevel.
				Qualetro.EventBusSystem.EventBus.Dispatch< Qualetro.GameEventType >( Qualetro.GameEventType.OpenLevel , value + 1 );
			}
		}		
	}

	// プレイ中のプレイヤー情報
	public static int CurPlayer {
		get {
			return EncryptedPlayerPrefs.GetInt( "User.CurPlayer" , 0 );
		}
		set {
			if ( CurPlayer != value ) {
				EncryptedPlayerPrefs.SetInt( "User.CurPlayer" , value );
				// GameManager is told only when the selection actually changes.
				GameManager.instance.OnChangePlayer();
			}

		}		
	}
	
	// 持ってるプレイヤー
	public static int[] MyPlayers {
		get {
			return EncryptedPlayerPrefs.GetIntArray( "User.MyPlayers" , 0 , 0 );
		}
		set {
			EncryptedPlayerPrefs.SetIntArray( "User.MyPlayers" , value );
		}
	}
	
	// 中国版価格
	public static string[] PricesChina {
		get {
			return EncryptedPlayerPrefs.GetStringArray( "PricesChina" , string.Empty , 0 );
		}
		set {
 			// Both price arrays are replaced as a whole on each assignment.
 			EncryptedPlayerPrefs.SetStringArray( "PricesChina" , value );
		}
	}
	
	// 通常版価格
	public static string[] Prices {
		get {
			return EncryptedPlayerPrefs.GetStringArray( "Prices" , string.Empty , 0 );
		}
		set {
 			EncryptedPlayerPrefs.SetStringArray( "Prices" , value );
		}
	}

	// ユーザが獲得したプレイヤーの累積数を返す
	public static int PlayerRewardTotalCount {
		get {
			// Counts only characters earned by conditions; AddPlayer does not increase it for
			// default characters, so review thresholds ignore the free ones.
			return EncryptedPlayerPrefs.GetInt( "playerRewardCount" , 0 );
		}
		set {
			EncryptedPlayerPrefs.SetInt( "playerRewardCount", value );
		}
	}
	
	// プレイしたゲーム数
	public static int TotalPlayingGames {
		get {
			return EncryptedPlayerPrefs.GetInt( "User.TotalPlayingGames" , 0 );
		}
		set {
			if ( value != TotalPlayingGames ) {
				EncryptedPlayerPrefs.SetInt( "User.TotalPlayingGames" , value );
				Qualetro.EventBusSystem.EventBus.Dispatch< Qualetro.GameEventType >( Qualetro.GameEventType.PlayGames , value );
			}
		}
	}

	// 獲得した合計の星の数
	public static int TotalStar {
		get {
			return EncryptedPlayerPrefs.GetInt( "User.TotalStar" , 0 );
		}
		set {
			if ( value != TotalStar ) {
				EncryptedPlayerPrefs.SetInt( "User.TotalStar" , value );
				Qualetro.EventBusSystem.EventBus.Dispatch< Qualetro.GameEventType >( Qualetro.GameEventType.GetStars , value );
			}
		}
	}

	// プッシュした回数
	public static int PushTimes {
		get {
			return EncryptedPlayerPrefs.GetInt( "User.PushTimes" , 0 );
		}
		set {
			if ( value != PushTimes ) {
				EncryptedPlayerPrefs.SetInt( "User.PushTimes" , value );
				Qualetro.EventBusSystem.EventBus.Dispatch< Qualetro.GameEventType >( Qualetro.GameEventType.PushBlock , value );
			}
		}
	}

	// プレイした日数
	public static int PlayDays {
		get {
			return EncryptedPlayerPrefs.GetInt( "User.PlayDays" , 0 );
		}
		set {
			if ( value != PlayDays ) {
				EncryptedPlayerPrefs.SetInt( "User.PlayDays" , value );
				Qualetro.EventBusSystem.EventBus.Dispatch< Qualetro.GameEventType >( Qualetro.GameEventType.ChangePlayDays , value );
			}
		}
	}
	
	// スペシャルアイテムを使用した回数
	public static int HintUseTimes {
		get {
			return EncryptedPlayerPrefs.GetInt( "User.HintUseTimes" , 0 );
		}
		set {
			if ( value != HintUseTimes ) {
				EncryptedPlayerPrefs.SetInt( "User.HintUseTimes" , value );
				Qualetro.EventBusSystem.EventBus.Dispatch< Qualetro.GameEventType >( Qualetro.GameEventType.UseHint , value );
			}
		}
	}

	public static bool Bgm {
		get
		{
			return EncryptedPlayerPrefs.GetBool( "User.Bgm" , true );
		}
		set
		{
			// No change check here: every assignment reapplies the category volume, so assigning
			// the stored value back pushes it to the audio again.
			if (value)
			{
				AudioController.GetCategory("BGM").Volume = 1.0f;
			}
			else
			{
				AudioController.GetCategory("BGM").Volume = 0;
			}
			EncryptedPlayerPrefs.SetBool( "User.Bgm" , value );
		}
	}

	public static bool SFX {
		get
		{
			return EncryptedPlayerPrefs.GetBool( "User.SFX" , true );
		}
		set
		{
			if (value)
			{
				AudioController.GetCategory("SFX").Volume = 1.0f;
			}
			else
			{
				AudioController.GetCategory("SFX").Volume = 0;
			}
			EncryptedPlayerPrefs.SetBool( "User.SFX" , value );
		}
	}
	
	// レビューを促すダイアログを開いているかどうか
	public static bool Review {
		get
		{
			return EncryptedPlayerPrefs.GetBool( "Review" , false );
		}
		set
		{
			EncryptedPlayerPrefs.SetBool( "Review" , value );
		}
	}
	
	// いくつのプレイヤー報酬獲得を超えたら次のレビュー促しナビを出すか
	public static int ReviewIndex {
		get
		{
			// Defaults to 1, so the review prompt becomes possible after the first earned
			// character.
			return EncryptedPlayerPrefs.GetInt( "ReviewIndex" , 1 );
		}
		set
		{
			EncryptedPlayerPrefs.SetInt( "ReviewIndex" , value );
		}
	}

	// デバックモード用
	public static bool AllStageOpen {
		get {
			return EncryptedPlayerPrefs.GetBool( "AllStageOpen" , false );
		}
		set {
			EncryptedPlayerPrefs.SetBool( "AllStageOpen" , value);
		}
	}

	/// <summary>

	/// 言語設定の反映

	/// </summary>

	public static string Language
	{
		get {
			// 保存されてなかったら現在の言語
			var lang = EncryptedPlayerPrefs.GetString( "Language" , string.Empty );
			// An empty stored value falls back to the device language from UnityUtil.
			if ( string.Empty == lang ) {
				lang = UnityUtil.GetLanguageCode( false );
			}
			return lang;
		}
		set {
			var lang  = value;
			var langs = new List< string >( Localization.knownLanguages );
			// A code missing from Localization.knownLanguages is replaced by "en" before it is
			// applied and saved.
			if ( langs.FindIndex( ( string e ) => e == lang ) == -1 ) {
				lang = "en"; // 言語リストに無いならば
			}
			
			Localization.language = lang;
			EncryptedPlayerPrefs.SetString( "Language" , lang );
		}
	}

	/// <summary>

	/// 中国語かどうか

	/// </summary>
	public static bool IsChinaLanguage()
	{
		return ( "zh-cn" == Language );
	}

	// プレイヤー報酬の取得状況
	private static int[] PlayerGetQueue
	{
		get {
			// FIFO of character IDs waiting to be presented; the oldest is at index 0.
			return EncryptedPlayerPrefs.GetIntArray( "User.PlayerGetQueue" , 0 , 0 );
		}
		set {
			EncryptedPlayerPrefs.SetIntArray( "User.PlayerGetQueue" , value );
		}
	}

	/// <summary>

	/// 初期化

	/// </summary>
	public static void Init()
	{
		// Each unlock condition maps to the getter for its counter. PlayerGetType.none has no
		// entry, so GetGameEventValue throws KeyNotFoundException for it.
		eventValueGetters = new Dictionary< Qualetro.PlayerGetType, Func< int > >();
		eventValueGetters.Add( Qualetro.PlayerGetType.playGames , GetGameEventValue_PlayGames );
		eventValueGetters.Add( Qualetro.PlayerGetType.stars , GetGameEventValue_Stars);
		eventValueGetters.Add( Qualetro.PlayerGetType.openLevel , GetGameEventValue_OpenLevel);
		eventValueGetters.Add( Qualetro.PlayerGetType.pushTimes , GetGameEventValue_PushTimes);
		eventValueGetters.Add( Qualetro.PlayerGetType.playDays , GetGameEventValue_PlayDays);
		eventValueGetters.Add( Qualetro.PlayerGetType.hintUseTimes , GetGameEventValue_HintUseTimes);
		eventValueGetters.Add( Qualetro.PlayerGetType.myPlayerNum , GetGameEventValue_MyPlayerNum);
	}
	
	/// <summary>
	/// すべての情報をクリアする
	/// </summary>
	public static void Clear() {
		EncryptedPlayerPrefs.DeleteAll();
	}

	/// <summary> KeyにValueが設定されているかをチェックする </summary>
	///<param name="_key">キー</param>
	///<returns>キーに値が設定されているかの結果</returns>
	public static bool HasKey( string _key ) { return EncryptedPlayerPrefs.HasKey( _key ); }

	/// <summary> Keyに対応(暗号化されたStringデータ)してるValueを返します </summary>
	///<param name="_key">キー</param>
	///<returns>キーに対応したString値</returns>
	public static string GetString( string _key ) { return EncryptedPlayerPrefs.GetString( _key ); }

	/// <summary> Key対応でValue値を暗号化したStringデータを保存する </summary>
	///<param name="_key">キー</param>
	///<param name="_value">保存するString値</param>
	public static void SetString( string _key , string _value ) { EncryptedPlayerPrefs.SetString( _key, _value ); }
	
	//---------------------------------------------
	// プレイヤー情報
	//---------------------------------------------
	
	/// <summary>
	/// プレイヤーを持っているかどうかを返す
	/// </summary>
	public static bool HasPlayer( int _id )
	{
		// -1, the random selection slot, always counts as owned.
		if ( _id == -1 ) {
			return true;
		}
		
		var playerIds = MyPlayers;
		for ( int i = 0; i < playerIds.Length; i++ ) {
			if ( _id == playerIds[ i ] ) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// プレイヤーを持っている数を返す
	/// </summary>
	public static int GetMyPlayerCount()
	{
		return GetGameEventValue_MyPlayerNum();
	}
	
	/// <summary>
	/// プレイヤーを追加する
	/// </summary>
	public static void AddRewardPlayer( int _id )
	{
		// playGames is passed here only to mark the character as earned, which raises
		// PlayerRewardTotalCount.
		AddPlayer( _id , Qualetro.PlayerGetType.playGames );
	}
	
	/// <summary>
	/// プレイヤーを追加する
	/// </summary>
	public static void AddDefaultPlayer( int _id )
	{
		AddPlayer( _id , Qualetro.PlayerGetType.none );
	}
	
	/// <summary>
	/// プレイヤーを追加する
	/// </summary>
	private static void AddPlayer( int _id , Qualetro.PlayerGetType _getType )
	{
		// すでに持っているプレイヤーだったらさよなら
		if ( HasPlayer( _id ) ) {
			// Duplicates are ignored, so no count or event changes for a character that is already
			// owned.
			return;
		}

		// 持っているプレイヤーを足して保存する
		var ids = new List<int>( MyPlayers );
		ids.Add(_id);
		MyPlayers = ids.ToArray();
		
		// 取得できる条件がないなら累積数は足さない
		if ( _getType != Qualetro.PlayerGetType.none ) {
			PlayerRewardTotalCount++;
		}
		
		// プレイヤー取得イベント
		Qualetro.EventBusSystem.EventBus.Dispatch< Qualetro.GameEventType >( Qualetro.GameEventType.GetMyPlayer, ids.Count );
	}

	/// <summary>
	/// プレイヤー報酬獲得キューの数を返す
	/// </summary>
	public static int GetPlayerQueueCount()
	{
		return PlayerGetQueue.Length;
	}

	/// <summary>
	/// プレイヤー報酬獲得キューに入れる
	/// </summary>
	public static void PushPlayerQueue( int _id )
	{
		// Pushing an ID that is already queued does nothing, so each character waits at most once.
		if ( HasPlayerQueue( _id ) ) {
			return;
		}
		
		var list = new List< int >( PlayerGetQueue );
		list.Add( _id );
		PlayerGetQueue = list.ToArray();
	}

	/// <summary>
	/// プレイヤー報酬獲得キューの一番古いデータをとって返す
	/// </summary>	
	public static int PopPlayerQueue()
	{
		var queue = new List< int >( PlayerGetQueue );
		// An empty queue makes this List indexer throw ArgumentOutOfRangeException, so check
		// GetPlayerQueueCount first.
		int id = queue[ 0 ];
		queue.RemoveAt( 0 );
		PlayerGetQueue = queue.ToArray();
		
		return id;
	}
	
	/// <summary>
	/// プレイヤー報酬獲得キューに自分がいるかどうかチェックする
	/// </summary>	
	private static bool HasPlayerQueue( int _id )
	{
		var queue = PlayerGetQueue;
		for ( int i = 0; i < queue.Length; i++ ) {
			if ( queue[ i ] ==  _id ) {
				return true;
			}
		}

		return false;
	}
	
	//---------------------------------------------
	// プレイヤー報酬を開化する条件
	//---------------------------------------------

	private static Dictionary< Qualetro.PlayerGetType, Func< int > > eventValueGetters;
	
	/// <summary>
	/// データを返す
	/// </summary>
	public static int GetGameEventValue( Qualetro.PlayerGetType _event )
	{
		return eventValueGetters[ _event ]();
	}

	/// <summary>
	/// プレイしたゲーム数
	/// </summary>
	private static int GetGameEventValue_PlayGames()
	{
		return TotalPlayingGames;
	}

	/// <summary>
	/// 得た星の数
	/// </summary>
	private static int GetGameEventValue_Stars()
	{
		return TotalStar;
	}

	/// <summary>
	/// 開いてるレベル
	/// </summary>
	private static int GetGameEventValue_OpenLevel()
	{
		// The stored value is a 0-based index of the highest open level; adding 1 turns it into a
		// count of open levels, for example 2 stored gives 3.
		return OpenLevel + 1;
	}

	/// <summary>
	/// スライドした回数
	/// </summary>
	private static int GetGameEventValue_PushTimes()
	{
		return PushTimes;
	}

	/// <summary>
	/// プレイした日数
	/// </summary>
	private static int GetGameEventValue_PlayDays()
	{
		return PlayDays;
	}

	/// <summary>
	/// スペシャル使用回数
	/// </summary>
	private static int GetGameEventValue_HintUseTimes()
	{
		return HintUseTimes;
	}

	/// <summary>
	/// 現在自分が持っているプレイヤーの数
	/// </summary>
	private static int GetGameEventValue_MyPlayerNum()
	{
		return MyPlayers.Length;
	}

	/// <summary>
	/// 全ステージで獲得した星の合計数を更新する
	/// </summary>
	public static void UpdateTotalMyStarNum()
	{
		var totalStarNum = 0;
		// Sums the five levels from Qualetro.Level values 0 to 4.
		for ( int i = 0; i < 5; i++ ) {
			totalStarNum += TableStage.instance.GetTotalMyStarNum( ( Qualetro.Level )i );
		}
		
		if ( TotalStar != totalStarNum ) {
			// This assignment raises GetStars, and the leaderboard is updated only when the total
			// has changed.
			TotalStar = totalStarNum;
			
			SocialControl.instance.SetScore( Constants.LEADERBOARD_TOTAL_STAR , totalStarNum , null );
		}
	}
}
