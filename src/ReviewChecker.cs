/*
 * When the final character-reward panel closes, opens the review popup unless the stored Review
 * flag is already set; it depends on Init subscribing to the game event bus.
 */
using UnityEngine;

public class ReviewChecker : MonoBehaviour
{
	/// <summary>

	/// 初期化

	/// </summary>

	public void Init()
	{
		Qualetro.EventBusSystem.EventBus.Subscribe< Qualetro.GameEventType >( this.OnGameEvent );
	}
	
	/// <summary>

	/// ゲームイベント

	/// </summary>

	private void OnGameEvent( Qualetro.GameEventType _e )
	{
		// プレイヤー報酬画面が閉じられたら
		if ( _e == Qualetro.GameEventType.CloseFinalPlayerRewardPanel ) {
			if ( !UserStorage.Review ) {
				GameManager.instance.OpenPopup( Qualetro.PopupType.Review );
			}
		}
	}
}
