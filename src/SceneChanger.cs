/*
 * Switches between the screens held in this object, driven by the PopupType.transition popup. The
 * actual swap runs inside the callback given to PanelTransition.Set, so requests made while a
 * transition popup is already open are dropped. prevScene and curScene are shared by ChangeTo and
 * ChangeToPrev. A separate static path loads a whole Unity scene by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneChanger : MonoBehaviour
{
	/// <summary>

	/// 変数

	/// </summary>

	[SerializeField]
	private List<SceneBase> scenes;
	private SceneBase prevScene;
	private SceneBase curScene;

	/// <summary>

	/// 初期化

	/// </summary>

	public void Init()
	{
		for ( int i = 0; i < this.scenes.Count; i++ ) {
			this.scenes[ i ].Init();
			this.scenes[ i ].Hide();
		}
	}

	/// <summary>

	/// 遷移処理

	/// </summary>
	
	public void ChangeTo( Qualetro.SceneType _type )
	{
		this.ChangeTo( this.scenes[ ( int )_type ] );
	}
	
	/// <summary>

	/// 一つ前のシーンに戻る

	/// </summary>

	public void ChangeToPrev()
	{
		if ( null == this.prevScene ) {
			return;
		}
		
		this.ChangeTo( this.prevScene );
	}
	
	/// <summary>

	/// ロビーに戻る

	/// </summary>

	public static void ChangeToLobby()
	{
		ChangeTo( "PP_Lobby" );
	}

	/// <summary>

	/// セレクトステージ画面へ

	/// </summary>

	public void ChangeToSelectStage( Qualetro.Level _level )
	{
		GlobalData.CurLevel = _level;
		this.ChangeTo( Qualetro.SceneType.SelectStage );
	}

	/// <summary>

	/// ゲームシーンへ

	/// </summary>

	public void ChangeToGame( int _stageID )
	{
		GlobalData.CurStageID = _stageID;
		UserStorage.CurLevel = (int)GlobalData.CurLevel;
		this.ChangeTo( Qualetro.SceneType.Game );
	}
	
	/// <summary>

	/// 遷移処理

	/// </summary>

	private void ChangeTo( SceneBase _scene )
	{
		PanelTransition transition = GameManager.instance.OpenPopup( Qualetro.PopupType.transition ) as PanelTransition;
		// OpenPopup returns null when a transition is already showing, which drops this request.
		if ( null == transition ) {
			return;
		}

		transition.Set( () => {
			// 遷移
			if ( null != this.curScene ) {
				// The scene being left becomes prevScene, so calling ChangeToPrev twice moves back
				// and forth between the same two scenes.
				this.prevScene = this.curScene;
				this.prevScene.Exit();
				this.prevScene.Hide();
			}
			this.curScene = _scene;
			this.curScene.Show();
			this.curScene.Enter();
		} );
	}
	
	/// <summary>

	/// 遷移処理

	/// </summary>
	
	private static void ChangeTo( string _scene ) {
		// 遷移後、開放されてない前のシーンのデータを開放する
		UnityEngine.SceneManagement.SceneManager.LoadScene( _scene );
		// Unused assets are unloaded and a garbage collection is forced after the load request, to
		// free data from the previous scene.
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
}
