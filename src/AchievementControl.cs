/*
 * Turns play statistics into platform achievements. Init subscribes to game events and builds one
 * AchievementInfo per statistic event, each holding achievement ids with target values. When one
 * of those seven events arrives, its integer parameter is compared with every target, and each
 * achievement not yet completed whose target is reached is reported to SocialControl. The event
 * value itself is compared, so it must carry the full count, not an increment.
 */
using System;
using System.Collections.Generic;
using Qualetro;

public class AchievementControl : SingletonMB<AchievementControl> {
    /// <summary>
    /// Keyed by event type; each key holds that statistic's achievement targets.
    /// </summary>
    private Dictionary<GameEventType, AchievementInfo> infos = new Dictionary<GameEventType, AchievementInfo>();

    public void Init() {
        EventBusSystem.EventBus.Subscribe<GameEventType>(OnGameEvent);
        // Init must run only once, because infos.Add throws ArgumentException when a key is
        // already present.
        InitInfos();
    }

    private void InitInfos() {
        InitInfo_PlayGames();
        InitInfo_GetStars();
        InitInfo_OpenLevel();
        InitInfo_PushBlock();
        InitInfo_ChangePlayDays();
        InitInfo_UseHint();
        InitInfo_GetMyPlayer();
    }

    private void InitInfo_PlayGames() {
        AchievementInfo info = new AchievementInfo(GameEventType.PlayGames);

        // Targets are listed in rising order, though UpdateInfo checks every one regardless of
        // order.
        info.AddTarget(Constants.ACHIEVEMENT_PLAY_GAMES_10, 10);
        info.AddTarget(Constants.ACHIEVEMENT_PLAY_GAMES_20, 20);
        info.AddTarget(Constants.ACHIEVEMENT_PLAY_GAMES_50, 50);
        info.AddTarget(Constants.ACHIEVEMENT_PLAY_GAMES_100, 100);
        info.AddTarget(Constants.ACHIEVEMENT_PLAY_GAMES_300, 300);
        info.AddTarget(Constants.ACHIEVEMENT_PLAY_GAMES_500, 500);
        info.AddTarget(Constants.ACHIEVEMENT_PLAY_GAMES_1000, 1000);
        info.AddTarget(Constants.ACHIEVEMENT_PLAY_GAMES_3000, 3000);

        infos.Add(GameEventType.PlayGames, info);
    }

    private void InitInfo_GetStars() {
        AchievementInfo info = new AchievementInfo(GameEventType.GetStars);

        info.AddTarget(Constants.ACHIEVEMENT_STARS_10, 10);
        info.AddTarget(Constants.ACHIEVEMENT_STARS_20, 20);
        info.AddTarget(Constants.ACHIEVEMENT_STARS_50, 50);
        info.AddTarget(Constants.ACHIEVEMENT_STARS_100, 100);
        info.AddTarget(Constants.ACHIEVEMENT_STARS_300, 300);
        info.AddTarget(Constants.ACHIEVEMENT_STARS_500, 500);
        info.AddTarget(Constants.ACHIEVEMENT_STARS_1000, 1000);
        info.AddTarget(Constants.ACHIEVEMENT_STARS_3000, 3000);

        infos.Add(GameEventType.GetStars, info);
    }

    private void InitInfo_OpenLevel() {
        AchievementInfo info = new AchievementInfo(GameEventType.OpenLevel);

        info.AddTarget(Constants.ACHIEVEMENT_OPEN_LEVEL_2, 2);
        info.AddTarget(Constants.ACHIEVEMENT_OPEN_LEVEL_3, 3);
        info.AddTarget(Constants.ACHIEVEMENT_OPEN_LEVEL_4, 4);
        // Targets start at 2, so a value of 1 completes none of these.
        info.AddTarget(Constants.ACHIEVEMENT_OPEN_LEVEL_5, 5);

        infos.Add(GameEventType.OpenLevel, info);
    }

    private void InitInfo_PushBlock() {
        AchievementInfo info = new AchievementInfo(GameEventType.PushBlock);

        info.AddTarget(Constants.ACHIEVEMENT_PUSH_TIMES_100, 100);
        info.AddTarget(Constants.ACHIEVEMENT_PUSH_TIMES_200, 200);
        info.AddTarget(Constants.ACHIEVEMENT_PUSH_TIMES_500, 500);
        info.AddTarget(Constants.ACHIEVEMENT_PUSH_TIMES_1000, 1000);
        info.AddTarget(Constants.ACHIEVEMENT_PUSH_TIMES_5000, 5000);
        info.AddTarget(Constants.ACHIEVEMENT_PUSH_TIMES_10000, 10000);
        info.AddTarget(Constants.ACHIEVEMENT_PUSH_TIMES_30000, 30000);
        info.AddTarget(Constants.ACHIEVEMENT_PUSH_TIMES_50000, 50000);

        infos.Add(GameEventType.PushBlock, info);
    }

    private void InitInfo_ChangePlayDays() {
        AchievementInfo info = new AchievementInfo(GameEventType.ChangePlayDays);

        info.AddTarget(Constants.ACHIEVEMENT_PLAY_2_DAYS, 2);
        info.AddTarget(Constants.ACHIEVEMENT_PLAY_4_DAYS, 4);
        info.AddTarget(Constants.ACHIEVEMENT_PLAY_7_DAYS, 7);
        info.AddTarget(Constants.ACHIEVEMENT_PLAY_20_DAYS, 20);
        info.AddTarget(Constants.ACHIEVEMENT_PLAY_50_DAYS, 50);
        info.AddTarget(Constants.ACHIEVEMENT_PLAY_100_DAYS, 100);

        infos.Add(GameEventType.ChangePlayDays, info);
    }

    private void InitInfo_UseHint() {
        AchievementInfo info = new AchievementInfo(GameEventType.UseHint);

        info.AddTarget(Constants.ACHIEVEMENT_HINT_USE_TIMES_5, 5);
        info.AddTarget(Constants.ACHIEVEMENT_HINT_USE_TIMES_10, 10);
        info.AddTarget(Constants.ACHIEVEMENT_HINT_USE_TIMES_20, 20);
        info.AddTarget(Constants.ACHIEVEMENT_HINT_USE_TIMES_30, 30);
        info.AddTarget(Constants.ACHIEVEMENT_HINT_USE_TIMES_50, 50);
        info.AddTarget(Constants.ACHIEVEMENT_HINT_USE_TIMES_100, 100);
        info.AddTarget(Constants.ACHIEVEMENT_HINT_USE_TIMES_200, 200);
        info.AddTarget(Constants.ACHIEVEMENT_HINT_USE_TIMES_300, 300);
        info.AddTarget(Constants.ACHIEVEMENT_HINT_USE_TIMES_500, 500);
        info.AddTarget(Constants.ACHIEVEMENT_HINT_USE_TIMES_1000, 1000);

        infos.Add(GameEventType.UseHint, info);
    }

    private void InitInfo_GetMyPlayer() {
        AchievementInfo info = new AchievementInfo(GameEventType.GetMyPlayer);

        info.AddTarget(Constants.ACHIEVEMENT_MY_PLAYER_NUM_5, 5);
        info.AddTarget(Constants.ACHIEVEMENT_MY_PLAYER_NUM_10, 10);
        info.AddTarget(Constants.ACHIEVEMENT_MY_PLAYER_NUM_15, 15);
        info.AddTarget(Constants.ACHIEVEMENT_MY_PLAYER_NUM_25, 25);
        info.AddTarget(Constants.ACHIEVEMENT_MY_PLAYER_NUM_35, 35);
        info.AddTarget(Constants.ACHIEVEMENT_MY_PLAYER_NUM_45, 45);

        infos.Add(GameEventType.GetMyPlayer, info);
    }

    /// <summary>
    /// Must list exactly the event types added in InitInfos; a type listed here without an entry
    /// makes infos[_e] throw KeyNotFoundException.
    /// </summary>
    private bool IsAchievementEvent(GameEventType _e) {
        return _e == GameEventType.PlayGames
            || _e == GameEventType.GetStars
            || _e == GameEventType.OpenLevel
            || _e == GameEventType.PushBlock
            || _e == GameEventType.ChangePlayDays
            || _e == GameEventType.UseHint
            || _e == GameEventType.GetMyPlayer;
    }

    private void OnGameEvent(GameEventType _e, object _param) {
        // Other game events reach this handler too and are ignored here.
        if (false == IsAchievementEvent(_e)) return;

        // The parameter must be a boxed int; any other type makes the unboxing cast throw
        // InvalidCastException.
        int currentValue = (int)_param;
        infos[_e].UpdateInfo(currentValue);
    }

    private class AchievementInfo {
        private GameEventType eventType;
        /// <summary>
        /// Maps each achievement id to the statistic value needed to complete it.
        /// </summary>
        private Dictionary<string, float> targetValues = new Dictionary<string, float>();

        public AchievementInfo(GameEventType _eventType) {
            eventType = _eventType;
        }

        public void AddTarget(string _id, float _targetValue) {
            // Each id may be added only once; a duplicate id makes Dictionary.Add throw.
            targetValues.Add(_id, _targetValue);
        }

        /// <summary>
        /// Called with the latest value of the statistic. Values below the smallest target complete
        /// nothing, so 5 plays leaves all play-game achievements open.
        /// </summary>
        public void UpdateInfo(float _currentValue) {
            foreach (KeyValuePair<string, float> info in targetValues) {
                // Achievements that SocialControl reports as completed are skipped before any
                // comparison.
                if (SingletonMB<SocialControl>.instance.IsAchievementCompleted(info.Key)) continue;

                // Completion happens when current / target reaches 1. With 25 games played, the 10
                // and 20 targets give 2.5 and 1.25 and complete, while 50 gives 0.5 and waits.
                float rate = _currentValue / info.Value;
                // A value that jumps past several targets completes all of them in the same call.
                if(1 <= rate) {
                    SingletonMB<SocialControl>.instance.CompleteAchievement(info.Key);
                }
            }
        }
    }
}
