/*
 * Declares the enums and one serializable struct shared across the game. RatePromptRule pairs a
 * RateCondition with a numeric amount, while the other enums name events, scenes, popups, tiers,
 * unlock ways and clear ratings.
 */
using UnityEngine;

namespace Qualetro
{
	public enum GameEventType
	{
		ChangeNoAds, ChangeHintCount, ChangeTheme, ChangePlayer, ClearLevel, ContinueClearLevelStep, ChangeScene, CreatePuzzle,
        GotoStageSelectFromPause,ChangeRewardedTimeFromTitle,CloseFinalPlayerRewardPanel,BlockMoveStart,BlockMoveEnd,BannerLoaded, PlayGames,GetStars,OpenLevel,
		PushBlock, ChangePlayDays, UseHint, GetMyPlayer, OpenShop, OpenPause, ClickProduct, ClickIngameButton, ApplicationResume
	};

	public enum SceneType
	{ 
		/// <summary>
		/// Starting the real scenes at 0 leaves -1 free to mean no scene.
		/// </summary>
		none = -1,
		title = 0, SelectLevel, SelectStage, Game, Option
	}

	public enum PopupType
	{
		none = -1,
		shop = 0, pause, hint, clear, attendance, playerReward, lockPlayerInfo, transition, StageAllClear,
		loading, stageMoveConfirm, language, credit, hintStageReward,exitGame,playerSelect,Review, RestoreDone, noAdsPurchaseConfirm,
		rewardStageEnter,levelUp,lockLevelInfo
	}

	public enum Level // 레벨 단계
	{
		none = -1,
		beginner = 0,
		advanced = 1,
		master = 2,
		super = 3,
		ultimate = 4,
		/// <summary>
		/// count equals the number of real tiers: beginner through ultimate span 0 to 4.
		/// </summary>
		count = 5
	}

	public enum PlayerType
	{
		random = -1,
	}

	public enum PlayerGetType
	{
		none = -1,
		playGames, stars, openLevel, pushTimes, playDays, hintUseTimes, myPlayerNum
	}

	public enum RateCondition
	{
		LaunchTime,
		Count,
		Time
	}

	[System.Serializable]
	public struct RatePromptRule
	{
		public RateCondition condition;

		public int amount;
	}

	public enum RatePromptRepeatType
	{
		Once,

		Rated
	}

	public enum RatePromptType
	{
		None,
		Once,
		ConditionPassed,
	}

	
	/// <summary>
	/// With good at 1, great is 2 and perfact is 3. No member is 0, so default(GameClearResult)
	/// matches none of them.
	/// </summary>
	public enum GameClearResult { good = 1, great, perfact}
}
