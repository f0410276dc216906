/*
 * Decides, after a batch of character rewards, whether to ask the player for a review, and calls
 * _onEnd once on every path. It is called either at once or through the review popup's callback.
 */
using UnityEngine;
using System;

public class ReviewControl : MonoBehaviour
{
	/// <summary>

	/// 初期化

	/// </summary>

	public void Init() {}
	
	/// <summary>

	/// レビューを促す画面が開くかどうかをチェックして開く

	/// </summary>

	public void HandleReview( int _rewardCount , Action _onEnd )
	{
		// 報酬が無かったらreturn
		if ( _rewardCount == 0 || UserStorage.Review ) {
			_onEnd();
			return;
		}
		
		// レビューを開く条件を満たしているかどうかのチェック
		if ( this.CanReviewOpen() ) {
			GameManager.instance.OpenPopup( Qualetro.PopupType.Review , () => _onEnd() );
			// ReviewIndex starts at 1, so the first earned character can trigger the prompt.
			// Showing it at a total of 1 sets the next threshold to 6.
			UserStorage.ReviewIndex = UserStorage.PlayerRewardTotalCount + 5; // 次のレビュー先の条件
		}
		else {
			_onEnd();
		}
	}
	
	/// <summary>

	/// レビューを促す画面が開ける条件かどうかをチェックする

	/// </summary>

	private bool CanReviewOpen()
	{
		int totalReward = UserStorage.PlayerRewardTotalCount;
		
		return UserStorage.ReviewIndex <= totalReward;
	}
}
