// The start's scene: makes the splash and then the lobby with GameManager and every object its
// serialized fields reach, as the game's scene files would, and runs the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Qualetro;

public static class World
{
	public const float Frame = 1f / 30f;

	// The program's start, once per process (the game's statics live as long as it): the splash
	// runs until it loads the lobby, then the lobby is built and GameManager.Start opens the title.
	public static void Boot()
	{
		Engine.Reset();
		var fonts = new GameObject( "Fonts" );
		fonts.AddComponent<UIFont>();
		fonts.SetActive( false );
		Resources.assets["Fonts/"] = fonts;

		var b = new SceneBuilder();
		var splash = new GameObject( "PP_Splash" );
		splash.SetActive( false );
		Child( "Camera", splash ).AddComponent<Camera>();
		( (UILocalize)SceneBuilder.Get( b.Build<SceneSplash>( "SceneSplash", splash.transform ), "loadingText" ) ).key = "PS_UI_0001";
		SceneManager.loaded = null;
		splash.SetActive( true );
		for( int i = 0; i < 300 && SceneManager.loaded != "PP_Lobby"; i++ ) Engine.Step( Frame );
		SceneManager.Load( "PP_Lobby", BuildLobby );
		Engine.Run( 3f, Frame );
	}

	private static void BuildLobby()
	{
		var b = new SceneBuilder();
		foreach( var t in new[] { typeof( SceneChanger ), typeof( PopupControl ), typeof( PlayerInfos ), typeof( BlockThemeInfos ),
			typeof( PlayerGetChecker ), typeof( GameBlockPool ), typeof( IAPControl ), typeof( AdsPlayControl ), typeof( CrossPromotePlayControl ),
			typeof( CrossPromoteControl ), typeof( GameController ), typeof( ReviewControl ), typeof( IntelligenceControl ) } )
			b.shared.Add( t );
		foreach( var s in new (string, int)[] { ( "GameController.stars", 3 ), ( "HintButton.states", 3 ), ( "LevelMark.levels", 5 ),
			( "SceneSelectLevel.selectButtons", 5 ), ( "SceneSelectStage.stageScrollViews", 5 ), ( "TitlePlayButton.plates", 3 ),
			( "PanelClear.stars", 3 ), ( "PanelClear.starParticles", 3 ), ( "PanelShop.items", 6 ), ( "PanelShop.itemLabels", 6 ),
			( "PanelLevelup.levelImages", 5 ), ( "PanelLockLevelInfo.levelImages", 5 ), ( "PanelStageAllClear.levelMarks", 5 ),
			( "PanelHintStageReward.modes", 2 ), ( "PanelHintStageReward.actSteps", 2 ), ( "PanelHintStageReward.rewardList", 3 ),
			( "PanelAttendance.actSteps", 2 ), ( "PanelAttendance.rewardList", 3 ), ( "PanelLanguage.btnLanguageList", 15 ),
			( "StageButton.stars", 3 ), ( "PlayerScrollViewItem.playerSelectButtons", 3 ) } )
			b.sizes[s.Item1] = s.Item2;

		var root = new GameObject( "PP_Lobby" );
		root.SetActive( false );
		var prefabs = new GameObject( "Prefabs" );
		prefabs.SetActive( false );
		Child( "Camera", root ).AddComponent<Camera>();

		var gm = b.Build<GameManager>( "GameManager", root.transform );
		SceneBuilder.Set( gm, "starCountForLevelup", new List<int> { 10, 25, 40, 55 } );

		// Art the scene would reference: block prefabs per theme, the players' block, hint ghosts.
		SceneBuilder.SetList( SceneBuilder.Get( gm, "blockThemeInfos" ), "themeInfoList",
			new[] { BlockTheme.theme_001, BlockTheme.theme_002, BlockTheme.theme_003 }.Select( theme => new (string, object)[] { ( "themeType", theme ),
				( "h2", Block( theme + "_h2", prefabs ) ), ( "h3", Block( theme + "_h3", prefabs ) ), ( "v2", Block( theme + "_v2", prefabs ) ), ( "v3", Block( theme + "_v3", prefabs ) ) } ) );
		Resources.assets["Sushi/"] = Block( "Sushi", prefabs );

		var players = SceneBuilder.Get( gm, "playerInfos" );
		var gets = new (PlayerGetType, int)[] { ( PlayerGetType.none, 0 ), ( PlayerGetType.playGames, 3 ), ( PlayerGetType.stars, 10 ),
			( PlayerGetType.openLevel, 2 ), ( PlayerGetType.pushTimes, 30 ), ( PlayerGetType.playDays, 2 ), ( PlayerGetType.hintUseTimes, 2 ),
			( PlayerGetType.myPlayerNum, 4 ) };
		SceneBuilder.SetList( players, "playerFixableInfos", gets.Select( ( get, i ) => new (string, object)[] { ( "sprite", new Sprite { name = "Sushi_" + ( i + 1 ) } ),
			( "getType", get.Item1 ), ( "getValue", get.Item2 ), ( "title", "Sushi " + ( i + 1 ) ) } ) );
		SceneBuilder.Set( players, "randomSprite", new Sprite { name = "Random" } );

		var pool = (GameBlockPool)SceneBuilder.Get( gm, "gameBlockPool" );
		foreach( var hint in new[] { "hintBlockPrefab_2", "hintBlockPrefab_3" } )
			( (GameObject)SceneBuilder.Get( pool, hint ) ).AddComponent<SpriteRenderer>().sprite = new Sprite { name = hint };

		// The screens, in SceneType order, and the popups, in PopupType order.
		var changer = (SceneChanger)SceneBuilder.Get( gm, "sceneChanger" );
		var scenes = new List<SceneBase>();
		foreach( var t in new[] { typeof( SceneTitle ), typeof( SceneSelectLevel ), typeof( SceneSelectStage ), typeof( SceneGame ), typeof( SceneOption ) } )
		{
			var s = (SceneBase)b.Build( t, t.Name, changer.transform );
			( (GameObject)SceneBuilder.Get( s, "uiRoot" ) ).AddComponent<PanelBannerCheck>();
			scenes.Add( s );
		}
		SceneBuilder.Set( changer, "scenes", scenes );
		// The board's controls are the game screen's. The solving indicator and the board's cover are
		// off until a hint or a clear turns them on; the hint arrow waits off the board, as ClearStage leaves it.
		var controller = (GameController)SceneBuilder.Get( gm, "gameController" );
		controller.transform.SetParent( ( (GameObject)SceneBuilder.Get( scenes[(int)SceneType.Game], "uiRoot" ) ).transform );
		controller.Solvingobj.SetActive( false );
		( (GameObject)SceneBuilder.Get( controller, "transObj" ) ).SetActive( false );
		controller.HintArrow.transform.position = new Vector3( 500, 500, 1 );
		var stageItem = b.Build<StageScrollViewItem>( "StageScrollViewItem", prefabs.transform );
		for( int i = 0; i < 5; i++ ) b.Build<StageButton>( "StageButton" + i, stageItem.transform );
		foreach( var v in root.GetComponentsInChildren<StageScrollView>( true ) ) SceneBuilder.Set( v, "itemPrefab", stageItem );

		var popups = (PopupControl)SceneBuilder.Get( gm, "popupControl" );
		var list = new List<PopupBase>();
		foreach( PopupType p in Enum.GetValues( typeof( PopupType ) ) )
		{
			if( p == PopupType.none ) continue;
			var t = PopupClass( p );
			list.Add( (PopupBase)b.Build( t, t.Name, popups.transform ) ); // shown until PopupControl.Init hides it
		}
		SceneBuilder.Set( popups, "popups", list );
		var playerItem = b.Build<PlayerScrollViewItem>( "PlayerScrollViewItem", prefabs.transform );
		foreach( var v in root.GetComponentsInChildren<PlayerScrollView>( true ) ) SceneBuilder.Set( v, "itemPrefab", playerItem );
		// The transition darkens the screen with its first tween and clears it with its last.
		var tweenRoot = (GameObject)SceneBuilder.Get( PopupOf<PanelTransition>( list ), "tweenRoot" );
		tweenRoot.AddComponent<TweenAlpha>().duration = 0.3f;
		var clear = tweenRoot.AddComponent<TweenAlpha>();
		clear.duration = 0.3f; clear.delay = 0.5f;
		// The reward icons fly in and out with two moves and two scales each, in a group of their own:
		// the popup's opening tweens are only those on its root and direct children.
		foreach( var p in new PopupBase[] { PopupOf<PanelAttendance>( list ), PopupOf<PanelHintStageReward>( list ) } )
			foreach( GameObject reward in (List<GameObject>)SceneBuilder.Get( p, "rewardList" ) )
			{
				reward.transform.SetParent( p.transform.Find( "rewards" ) ?? Child( "rewards", p.gameObject ).transform );
				reward.AddComponent<TweenPosition>().duration = 0.5f; reward.AddComponent<TweenPosition>().duration = 0.5f;
				reward.AddComponent<TweenScale>(); reward.AddComponent<TweenScale>();
			}
		// Each star of the clear popup lights with a tween and a sound, one after the other.
		var clearStars = (List<GameObject>)SceneBuilder.Get( PopupOf<PanelClear>( list ), "stars" );
		for( int i = 0; i < clearStars.Count; i++ )
		{
			var tween = clearStars[i].AddComponent<TweenScale>();
			tween.delay = 0.2f * i; tween.duration = 0.4f;
			var sound = clearStars[i].AddComponent<UIPlayAudiotoolkit>();
			sound.audioID = "SFX_Star"; sound.trigger = UIPlayAudiotoolkit.Trigger.Custom;
		}
		// The hint popup's two layouts hold their own buttons: OK with one ad button, the shop with the other.
		var hintPopup = PopupOf<PanelHint>( list );
		foreach( var (field, layout) in new[] { ( "btnOK", "modeNormal" ), ( "normalRewardButton", "modeNormal" ), ( "btnShop", "modeNoHint" ), ( "noHintRewardButton", "modeNoHint" ) } )
			( (Component)SceneBuilder.Get( hintPopup, field ) ).transform.SetParent( ( (GameObject)SceneBuilder.Get( hintPopup, layout ) ).transform );
		// The shop's restore button is wired in the scene, to GameManager.
		EventDelegate.Add( ( (UIButton)SceneBuilder.Get( PopupOf<PanelShop>( list ), "btnRestore" ) ).onClick, gm.RestorePurchases );
		SceneBuilder.Set( PopupOf<PanelAttendance>( list ), "randomRates", new[] { 60, 30, 10 } );
		var codes = new[] { "en", "ko", "ja", "zh-cn", "zh-tw", "de", "fr", "es", "it", "pt", "ru", "th", "id", "vi", "tr" };
		var langs = (List<LanguageButton>)SceneBuilder.Get( PopupOf<PanelLanguage>( list ), "btnLanguageList" );
		for( int i = 0; i < langs.Count; i++ ) { SceneBuilder.Set( langs[i], "language", codes[i] ); langs[i].name = codes[i]; }

		// The reward stage's entry act tweens its own art, below it (not the popup's opening tweens).
		foreach( var act in root.GetComponentsInChildren<HintStageEnterAct>( true ) ) Child( "art", act.gameObject ).AddComponent<TweenScale>().duration = 0.5f;

		root.SetActive( true );
	}

	// The popup class for each PopupType: "Panel" and the type's name, with the few that differ.
	private static Type PopupClass( PopupType p )
	{
		string name = p == PopupType.levelUp ? "Levelup" : char.ToUpper( p.ToString()[0] ) + p.ToString().Substring( 1 );
		return typeof( PopupBase ).Assembly.GetType( "Panel" + name, true );
	}
	private static T PopupOf<T>( List<PopupBase> list ) where T : PopupBase { return list.OfType<T>().First(); }

	// A block prefab: its movement, its sprite and the body renderer on the child "_".
	private static GameObject Block( string name, GameObject parent )
	{
		var go = Child( name, parent );
		go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		go.AddComponent<BlockMovement>();
		Child( "_", go ).AddComponent<SpriteRenderer>();
		return go;
	}

	// A new object under parent; components added after this wake with the parent, as in a scene.
	private static GameObject Child( string name, GameObject parent )
	{
		var go = new GameObject( name );
		go.transform.SetParent( parent.transform );
		return go;
	}
}
