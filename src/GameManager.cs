/*
 * Boots the game's subsystems and then forwards calls from the rest of the game to them. Start
 * runs Init, subscribes to game events and then opens the title scene. Init's order matters:
 * attendance is checked against the stored last-run date before that date is overwritten, and the
 * block pool is built only after the theme is set. Most public methods pass straight through to
 * serialized controllers or SingletonMB singletons. The stage-clear flow chains level unlocks,
 * player rewards, the review prompt, an interstitial and the clear popup through callbacks, so
 * each step starts only after the previous one ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Qualetro;
using Qualetro.EventBusSystem;

public class GameManager : MonoBehaviour
{
  /// <summary>
  /// Set in Awake, so other components can reach it from their Start; a second GameManager would
  /// replace the reference.
  /// </summary>
  public static GameManager instance { get; private set; }
  /// <summary>
  /// Added at runtime by InitBackButtonControl rather than serialized, and stays null until the end
  /// of Init.
  /// </summary>
  private BackButtonControl backButtonControl = null;

  [SerializeField] private SceneChanger sceneChanger = null;
  [SerializeField] private PopupControl popupControl = null;
  [SerializeField] private PlayerInfos playerInfos = null;
  [SerializeField] private BlockThemeInfos blockThemeInfos = null;
  [SerializeField] private PlayerGetChecker playerGetChecker = null;
  [SerializeField] private GameBlockPool gameBlockPool = null;
  [SerializeField] private IAPControl iapControl = null;
  [SerializeField] private AdsPlayControl adsPlayControl = null;
  [SerializeField] private CrossPromotePlayControl crossPromotePlayControl = null;
  [SerializeField] private GameController gameController = null;
  [SerializeField] private ReviewControl reviewControl;

  /// <summary>
  /// Stars required to open each level; entry i belongs to the Level whose numeric value is i + 1.
  /// </summary>
  [SerializeField]
  private List<int> starCountForLevelup = null;

  [SerializeField]
  private IntelligenceControl intelligenceControl = null;

  System.Action<bool> onInterstitialComplete = null;

  void Awake()
  {
    instance = this;
  }

  void Start()
  {
    Init();
    // Subscribing before ChangeTo lets OnGameEvent see a ChangeScene event for the title scene, if
    // one is dispatched.
    EventBus.Subscribe<GameEventType>( OnGameEvent );
    sceneChanger.ChangeTo( SceneType.title );
  }

  private void Init()
  {
    // Runs first so it reads the previous run's stored date; CheckAttendance itself overwrites
    // that date at its end.
    CheckAttendance();
    InitIAP();
    InitLanguage();
    GlobalData.Theme = BlockTheme.theme_001;
    SingletonMB<TablePuzzle>.instance.Init();
    SingletonMB<TableStage>.instance.Init();
    UserStorage.Init();
    popupControl.Init();
    playerInfos.Init();
    blockThemeInfos.Init();
    // Uses the theme assigned just above; setting GlobalData.Theme also dispatches ChangeTheme
    // when the value changes.
    gameBlockPool.Init( GlobalData.Theme );
    crossPromotePlayControl.Init();
    sceneChanger.Init();
    SingletonMB<AchievementControl>.instance.Init();
    SingletonMB<FlurryControl>.instance.Init();
    intelligenceControl.Init();
    AudioController.PlayMusic( "Pizz Menu BASIC LOOP", 1f, 0f, 0f );
    // Writes each stored value back through its own setter so the setter's effect is applied at
    // startup; ResumeSound uses the same step to undo MuteAllSound.
    UserStorage.Bgm = UserStorage.Bgm;
    UserStorage.SFX = UserStorage.SFX;
    InitAds();
    LoginCheckSocial();
    InitBackButtonControl();
  }

  #region Ads

  private void InitAds()
  {
    if ( !UserStorage.NoAds ) // 광고 제거 결제 안 했을 때만
    {
      adsPlayControl.Init();
      // The banner appears 30 seconds after startup; WaitForSeconds counts scaled time, so a zero
      // Time.timeScale holds it back.
      StartCoroutine( DoAfterDelay( 30f, () => { ShowBanner(); } ) );
    }

    // These callbacks are registered even for ad-free users: a loading overlay while an ad is
    // requested, silence while it plays, and both undone when it ends.
    SingletonMB<HeyzapControl>.instance.SetCallback_TryShowingAD( () => { OpenLoading(); } );
    SingletonMB<HeyzapControl>.instance.SetCallback_ShowingAD( () => { MuteAllSound(); } );
    SingletonMB<HeyzapControl>.instance.SetCallback_HandleADEnd( () =>
    {
      CloseLoading();
      ResumeSound();
    } );
  }

  #endregion  // Ads

  #region Language

  private void InitLanguage()
  {
    UserStorage.Language = UserStorage.Language; // init Localization
  } // InitLanguage()

  #endregion  // Language

  #region IAP

  private void InitIAP()
  {
    // One non-consumable product (ad removal) and six consumable ones, each given a shared ID plus
    // Google and Apple store IDs; OnProcessPurchase compares against the shared one.
    List<IAPControl.ProductRequestInfo> productRequestInfoList = new List<IAPControl.ProductRequestInfo>();
    productRequestInfoList.Add( IAPControl.CreateProductRequestInfo( UnityEngine.Purchasing.ProductType.NonConsumable, Constants.PID_NO_ADS, Constants.PID_NO_ADS_GOOGLE, Constants.PID_NO_ADS_APPLE ) );
    productRequestInfoList.Add( IAPControl.CreateProductRequestInfo( UnityEngine.Purchasing.ProductType.Consumable, Constants.PID_CASH_001, Constants.PID_CASH_001_GOOGLE, Constants.PID_CASH_001_APPLE ) );
    productRequestInfoList.Add( IAPControl.CreateProductRequestInfo( UnityEngine.Purchasing.ProductType.Consumable, Constants.PID_CASH_002, Constants.PID_CASH_002_GOOGLE, Constants.PID_CASH_002_APPLE ) );
    productRequestInfoList.Add( IAPControl.CreateProductRequestInfo( UnityEngine.Purchasing.ProductType.Consumable, Constants.PID_CASH_003, Constants.PID_CASH_003_GOOGLE, Constants.PID_CASH_003_APPLE ) );
    productRequestInfoList.Add( IAPControl.CreateProductRequestInfo( UnityEngine.Purchasing.ProductType.Consumable, Constants.PID_CASH_004, Constants.PID_CASH_004_GOOGLE, Constants.PID_CASH_004_APPLE ) );
    productRequestInfoList.Add( IAPControl.CreateProductRequestInfo( UnityEngine.Purchasing.ProductType.Consumable, Constants.PID_CASH_005, Constants.PID_CASH_005_GOOGLE, Constants.PID_CASH_005_APPLE ) );
    productRequestInfoList.Add( IAPControl.CreateProductRequestInfo( UnityEngine.Purchasing.ProductType.Consumable, Constants.PID_CASH_006, Constants.PID_CASH_006_GOOGLE, Constants.PID_CASH_006_APPLE ) );

    iapControl.Init( productRequestInfoList, OnProcessPurchase, OnRestorePurchase );
  }

  #endregion  // IAP

  #region BackButtonControl

  private void InitBackButtonControl()
  {
    backButtonControl = gameObject.AddComponent<BackButtonControl>();
  }

  #endregion  // BackButtonControl

  #region Buy  결제

  private void OnProcessPurchase( string _id )
  {
    Debug.Log( $"*****OnProcessPurchase - {_id}*****" );
    // Only the ad-removal product changes state here; other product IDs only reach the log line
    // above.
    if ( string.Equals( _id, Constants.PID_NO_ADS ) )
    {
      // Saves the flag and hides the banner at once, so ads stop without a restart; InitAds checks
      // the same flag on later launches.
      UserStorage.NoAds = true;
      HideBanner();
    }
  }

  private void OnRestorePurchase( bool _result )
  {
    // A failed restore shows nothing.
    if ( _result )
    {
      OpenPopup( PopupType.RestoreDone );
    }
  }

  #endregion  // Buy  결제

  #region Social 소셜
  public void LoginSocial( System.Action<bool> _onResult )
  {
    // The login result is forwarded unchanged; a null _onResult throws when the result arrives.
    SingletonMB<SocialControl>.instance.Login( ( bool success ) =>
    {
      _onResult.Invoke( success );
    } );
  }

  private void LoginCheckSocial()
  {
    // Passes empty handlers and ignores the check result, so this startup check changes nothing in
    // GameManager itself; IsSocialLoggedIn later reads SocialControl's canUse.
    SingletonMB<SocialControl>.instance.RegistLoginHandle( () => { },
              ( bool success ) => { } );

    SingletonMB<SocialControl>.instance.Check( ( bool success ) => { } );
  }

  public bool IsSocialLoggedIn()
  {
    return SingletonMB<SocialControl>.instance.canUse;
  }

  public void LogoutSocial()
  {
    SingletonMB<SocialControl>.instance.Logout();
  }
  #endregion // Social 소셜

  #region Sound

  public void MuteAllSound()
  {
    // Zeroes the category volumes directly without touching the stored settings, which is what
    // lets ResumeSound restore them from UserStorage.
    AudioController.GetCategory( "BGM" ).Volume = 0f;
    AudioController.GetCategory( "SFX" ).Volume = 0f;
  }

  public void ResumeSound()
  {
    UserStorage.Bgm = UserStorage.Bgm;
    UserStorage.SFX = UserStorage.SFX;
  }

  public void PauseBgm( float _fadeOutDuration )
  {
    // Only the BGM category is paused, with the given fade; SFX keeps playing.
    AudioController.PauseCategory( "BGM", _fadeOutDuration );
  }

  public void UnpauseBgm( float _fadeInDuration )
  {
    AudioController.UnpauseCategory( "BGM", _fadeInDuration );
  }

  /// <param name="_soundID"> SoundInfo에서 확인해주세요. </param>
  public void PlaySound( string _soundID )
  {
    AudioController.Play( _soundID );
  }

  public void StopSound( string _soundID )
  {
    AudioController.Stop( _soundID );
  }

  #endregion  // Sound

  #region Attendance 출석 체크
  private void CheckAttendance()
  {
    // Must run before RunTimeYear and RunTimeDay are overwritten below, since it compares against
    // the last run's date.
    CheckAttenceContinuously();

    if ( UserStorage.FirstAttendance )
    {
      GlobalData.Attendance = true;
    }
    else
    {
      // Attendance is true only for the first run of a new day, so reopening the app on the same
      // day leaves it false.
      GlobalData.Attendance = !IsToday( UserStorage.RunTimeYear, UserStorage.RunTimeDay );
    }

    // Stored on every launch, so the next launch compares against today.
    UserStorage.RunTimeYear = System.DateTime.Now.Year;
    UserStorage.RunTimeDay = System.DateTime.Now.DayOfYear;
  }

  private bool IsYesterday( int _year, int _day )
  {
    int curYear = System.DateTime.Now.Year;
    int curDay = System.DateTime.Now.DayOfYear;
    int checkYear = curYear;
    int checkDay = curDay - 1;

    // Day 1 rolls back to the last day of the previous year: 366 when that year is a leap year,
    // 365 otherwise.
    if ( curDay == 1 )
    {
      checkYear = curYear - 1;
      checkDay = System.DateTime.IsLeapYear( checkYear ) ? 366 : 365;
    }

    return _year == checkYear && _day == checkDay;
  }

  private bool IsToday( int _year, int _day )
  {
    int curYear = System.DateTime.Now.Year;
    int curDay = System.DateTime.Now.DayOfYear;

    return curYear == _year && curDay == _day;
  }

  private void CheckAttenceContinuously()
  {
    int lastDataYear = UserStorage.RunTimeYear;
    int lastDataDay = UserStorage.RunTimeDay;

    // Streak rules: a second launch on the same day changes nothing, a launch on the next day adds
    // one to PlayDays, and any longer gap resets it to 0.
    if ( IsToday( lastDataYear, lastDataDay ) )
    {
      return;
    }

    if ( IsYesterday( lastDataYear, lastDataDay ) )
    {
      UserStorage.PlayDays++;
    }
    else
    {
      UserStorage.PlayDays = 0;
    }
  }

  #endregion // attendance check

  #region Popup
  public PopupBase OpenPopup( PopupType _type )
  {
    // Passes an empty callback instead of null, so popupControl receives a callable close action.
    return popupControl.Open( _type, () => { } );
  }

  public PopupBase OpenPopup( PopupType _type, System.Action _onClose )
  {
    return popupControl.Open( _type, _onClose );
  }

  public PopupType GetTopPopupType()
  {
    return popupControl.GetTopPopupType();
  }

  public PopupBase GetOpeningPopup( PopupType _type )
  {
    return popupControl.GetOpeningPopup( _type );
  }

  public bool IsScreenBlocked()
  {
    return popupControl.IsBlocked();
  }

  public bool IsPopupOpening()
  {
    return popupControl.IsPopupOpening();
  }

  public void ClosePopupWithoutTween( PopupType _type )
  {
    // false skips the close tween; ClosePopup below passes true.
    popupControl.Close( _type, false );
  }

  public void ClosePopup( PopupType _type )
  {
    popupControl.Close( _type, true );
  }

  public void OpenBlock()
  {
    popupControl.OpenBlock();
  }

  public void CloseBlock()
  {
    popupControl.CloseBlock();
  }

  public void OpenLoading()
  {
    popupControl.OpenLoading();
  }

  public void CloseLoading()
  {
    popupControl.CloseLoading();
  }
  #endregion  // Popup

  #region PlayerInfos
  public Texture GetPlayerTexture( int _id )
  {
    return playerInfos.GetPlayerTexture( _id );
  }

  public Sprite GetPlayerSprite( int _id )
  {
    return playerInfos.GetPlayerSprite( _id );
  }

  public GameObject GetPlayerPrefab( int _id )
  {
    return playerInfos.GetPlayerPrefab( _id );
  }

  public List<int> GetPlayerIdListForSelectOrder()
  {
    return playerInfos.GetPlayerIdListForSelectOrder();
  }

  public bool HasPlayer( int _id )
  {
    return playerInfos.HasPlayer( _id );
  }

  public List<int> GetRewardPlayerIdList()
  {
    return playerInfos.GetRewardPlayerIdList();
  }

  public string GetPlayerRewardCondition( int _playerID )
  {
    return playerInfos.GetCondition( _playerID );
  }

  #endregion  // PlayerInfos

  #region levelup
  public int GetNeededStarCountForLevelOpen( Level _level )
  {
    // Level value 1 reads index 0; a value below 1 or past the list's end throws
    // ArgumentOutOfRangeException.
    int index = (int)_level - 1;
    return starCountForLevelup[ index ];
  }

  public void HandleLevelOpen( System.Action _onEnd )
  {
    int curLevel = UserStorage.OpenLevel;
    // Once OpenLevel is 4 or higher, no thresholds are checked and the callback runs at once.
    if ( 4 <= curLevel )
    {
      _onEnd.Invoke();
      return;
    }

    int totalStar = UserStorage.TotalStar;
    var openedLevelList = new List<Level>();
    // Every level whose star threshold is met and whose value is above the current open level is
    // unlocked, not just the next one. Example: OpenLevel 1, 50 stars and thresholds 0, 40, 80
    // give only index 1 (Level value 2).
    for ( int i = 0; i < starCountForLevelup.Count; i++ )
    {
      if ( starCountForLevelup[ i ] <= totalStar )
      {
        Level level = (Level)i + 1;
        if ( curLevel < (int)level )
        {
          SingletonMB<TableStage>.instance.UnlockLevel( level );
          openedLevelList.Add( level );
        }
      }
    }

    if ( 0 < openedLevelList.Count )
    {
      var panelLevelup = OpenPopup( PopupType.levelUp, () =>
      {
        _onEnd.Invoke();
      } ) as PanelLevelup;
      // When several levels open at once, the popup names only the last one added, which has the
      // highest index.
      panelLevelup.Set( openedLevelList[ openedLevelList.Count - 1 ] );
    }
    else
    {
      // When no new level opens, the callback runs without a popup so the calling chain continues.
      _onEnd.Invoke();
    }
  }
  #endregion  // levelup

  #region PlayerGetChecker
  public void OpenPanel_NewPlayer( System.Action<int> _onEnd )
  {
    Debug.Log( "[tester] - GameManager.OpenPanel_NewPlayer()" );
    playerGetChecker.OpenPanel_NewPlayer( _onEnd );
  }

  public void HandleReview( int _rewardCount )
  {
    reviewControl.HandleReview( _rewardCount, () => { } );
  }

  public float GetPlayerRewardProcessRate( int _playerID )
  {
    return playerInfos.GetPlayerRewardProcessRate( _playerID );
  }

  public PlayerGetType GetPlayerGetType( int _playerID )
  {
    return playerInfos.GetPlayerGetType( _playerID );
  }

  public int GetPlayerGetValue( int _playerID )
  {
    return playerInfos.GetPlayerGetValue( _playerID );
  }
  #endregion  // PlayerGetChecker

  #region GameBlock
  public GameObject GetBlockPrefab( BlockTheme _blockTheme, BlockOrientation.Orientation _orientation, int _length )
  {
    return blockThemeInfos.GetBlockPrefab( _blockTheme, _orientation, _length );
  }

  public GameObject GetPlayerBlock()
  {
    // Refreshes the pool's player block first when CurPlayer is -1 and more than one player is
    // owned; otherwise the pool's current block is returned as is.
    if ( UserStorage.CurPlayer == -1 && 1 < UserStorage.GetMyPlayerCount() )
    {
      gameBlockPool.UpdatePlayer();
    }
    return gameBlockPool.GetPlayerBlock();
  }

  public GameObject GetHintBlock_2()
  {
    return gameBlockPool.GetHintBlock_2();
  }

  public GameObject GetHintBlock_3()
  {
    return gameBlockPool.GetHintBlock_3();
  }

  public GameObject GetBlock( BlockOrientation.Orientation _orientation, int _length )
  {
    return gameBlockPool.GetBlock( _orientation, _length );
  }

  public void ClearBlocks()
  {
    gameBlockPool.Clear();
  }

  public void OnChangePlayer()
  {
    // The pool is updated before ChangePlayer is dispatched, so listeners that fetch the player
    // block get the new one.
    gameBlockPool.UpdatePlayer();
    EventBus.Dispatch<GameEventType>( GameEventType.ChangePlayer );
  }
  #endregion  // GameBlock

  #region IAPControl
  /// <param name="_id"> Constants에 정의되어 있습니다. </param>
  public void Purchase( string _id, System.Action<string> _onSuccess )
  {
    iapControl.Purchase( _id, _onSuccess );
  }

  public void RestorePurchases()
  {
    iapControl.RestorePurchases();
  }

  /// <param name="_id"> Constants에 정의되어 있습니다. </param>
  public string GetProductLocalizedPrice( string _id )
  {
    return iapControl.GetLocalizedPrice( _id );
  }
  #endregion  // IAPControl

  #region HeyzapControl

  public void ShowBanner()
  {
    SingletonMB<HeyzapControl>.instance.ShowBanner();
  }

  public void HideBanner()
  {
    SingletonMB<HeyzapControl>.instance.HideBanner();
  }

  #endregion  // HeyzapControl

  #region language
  public string GetLevelString( Level _level )
  {
    string langID = string.Empty;
    switch ( _level )
    {
      case Level.beginner:
        langID = "PS_UI_0011";
        break;
      case Level.advanced:
        langID = "PS_UI_0012";
        break;
      case Level.master:
        langID = "PS_UI_0013";
        break;
      case Level.super:
        langID = "PS_UI_0014";
        break;
      case Level.ultimate:
        langID = "PS_UI_0015";
        break;
    }

    return Localization.Get( langID, true );
  }
  #endregion  // language

  #region showPausePanel
  public void OpenPausePanel()
  {
    GameController.instance.OpenPausePanel();
  }
  #endregion  // showPausePanel

  #region reward play
  public void HandleClearStage()
  {
    // Each step starts inside the previous step's callback: the level-unlock popup, the new-player
    // reward popups, the clear reward act, a review prompt given the number of rewards shown, an
    // interstitial, and then cross-promotion and the clear popup. A step that never calls back
    // stops everything after it.
    HandleLevelOpen( () =>
     {
       OpenPanel_NewPlayer( ( int _rewardCount ) =>
       {
         gameController.HandleRewardStageClearAct( () =>
       {
         reviewControl.HandleReview( _rewardCount, () =>
         {
           adsPlayControl.HandleInterstitial( () =>
         {
           crossPromotePlayControl.HandleCrossPromotion();
           gameController.OpenClearPopup( () => { } );
         } );
         } );
       } );
       } );
     } );
  }
  #endregion  // reward play

  #region crossPromote
  public void HideCrossPromotion()
  {
    crossPromotePlayControl.HideCrossPromotion();
  }

  public void PauseCrossPromotion()
  {
    crossPromotePlayControl.Pause();
  }

  public void ResumeCrossPromotion()
  {
    crossPromotePlayControl.Resume();
  }
  #endregion  // crossPromote

  #region hint
  /// <summary>  항상 1을 리턴합니다. </summary>
  public int GetHintCountForUseInCurrentStage()
  {
    return 1;
  }
  #endregion  // hint
  #region blockTheme
  /// <summary> 레벨에 맞는 블럭 테마 리턴 </summary>
  public BlockTheme GetBlockTheme( Level _level, int _stageID )
  {
    return blockThemeInfos.GetBlockTheme( _level, _stageID );
  }
  #endregion  // blockTheme
  #region NetworkEtc
  #region Scene
  public void ChangeTo( SceneType _type )
  {
    sceneChanger.ChangeTo( _type );
  }

  public void ChangeToPrev()
  {
    sceneChanger.ChangeToPrev();
  }

  public void ChangeToSelectStage( Level _level )
  {
    sceneChanger.ChangeToSelectStage( _level );
  }

  public void ChangeToGame( int _stageID )
  {
    sceneChanger.ChangeToGame( _stageID );
  }

  private void OnGameEvent( GameEventType _e, object _param )
  {
    switch ( _e )
    {
      case GameEventType.ChangeScene:
        {
          // The event payload is a boxed SceneType. The back button is reconfigured for each new
          // scene, and the null guard skips this when the component has not been added yet.
          SceneType type = (SceneType)_param;
          if ( null != backButtonControl )
          {
            backButtonControl.Init( type );
          }
          break;
        }
    }
  }
  #endregion // Scene

  #region IEnumerator
  /// <summary>
  /// Used for the delayed banner. The coroutine runs on this MonoBehaviour, so deactivating its
  /// GameObject or destroying it cancels the pending action.
  /// </summary>
  private IEnumerator DoAfterDelay( float _delay, System.Action _do )
  {
    yield return new WaitForSeconds( _delay );
    _do();
  }
  #endregion  // IEnumerator

  private void OnInterstitialComplete( bool _success )
  {
    onInterstitialComplete( _success );
  }
  #endregion  // NetworkEtc
} // GameManager
