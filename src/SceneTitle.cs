/*
 * Title screen: Init wires the menu, test and reward-ad buttons with a 3-minute reward timer.
 * Enter refreshes the play button and current player, then runs a callback chain: an optional
 * attendance popup, level-open handling, the new-player panel and review handling. A watched
 * reward video stores its time and opens a bonus hint reward popup.
 */
using System;
using System.Collections;
using UnityEngine;
using Qualetro;

public class SceneTitle : SceneBase {
    [SerializeField] private TitlePlayButton playButton = null;

    [SerializeField] private UIButton btnLeaderboard = null;
    [SerializeField] private UIButton btnOption = null;

    [SerializeField] private UIButton btnShop = null;
    [SerializeField] private UIButton btnPlayerSelect = null;
    [SerializeField] private RewardAdButton rewardButton = null;

    [SerializeField] private CurPlayer curPlayer = null;

    [Space(10)]
    [SerializeField] private UIButton btnTest = null;
    [SerializeField] private UIButton btnPromotionTest = null;
    [SerializeField] private UIButton btnTest2 = null;

    /// <summary>
    /// Minutes passed to the reward button as its remaining time, set before the button's Init.
    /// </summary>
    private readonly int AD_REWARD_MINUTE = 3;

    public override void Init() {
        base.Init();

        playButton.Init();

        EventDelegate.Set(btnLeaderboard.onClick, OnClick_Leaderboard);
        EventDelegate.Set(btnOption.onClick, OnClick_Option);

        EventDelegate.Set(btnShop.onClick, OnClick_Shop);
        EventDelegate.Set(btnPlayerSelect.onClick, OnClick_PlayerSelect);
        EventDelegate.Set(btnTest.onClick, OnClick_Test);
        EventDelegate.Set(btnPromotionTest.onClick, OnClick_PromotionTest);
        EventDelegate.Set(btnTest2.onClick, OnClick_Test2);

        rewardButton.SetRemainTime(AD_REWARD_MINUTE);
        rewardButton.Init(OnClick_AD);
        curPlayer.Init();
    }

    public override void Enter() {
        base.Enter();

        playButton.Set();
        curPlayer.Set();

        // The attendance flag is cleared at once, so the popup shows only on the first entry after
        // the flag is set.
        if(GlobalData.Attendance) {
            GlobalData.Attendance = false;
            // The block is opened for 0.3 seconds and closed just before the attendance popup
            // opens.
            GameManager.instance.OpenBlock();
            StartCoroutine(DoAfterDelay(0.3f, () => {
                GameManager.instance.CloseBlock();
                // The steps are nested callbacks, so each waits for the one before it; the
                // new-player panel's reward count is passed to HandleReview.
                GameManager.instance.OpenPopup(PopupType.attendance, () => {
                    GameManager.instance.HandleLevelOpen(() => {
                        GameManager.instance.OpenPanel_NewPlayer((_rewardCount) => {
                            GameManager.instance.HandleReview(_rewardCount);
                        });
                    });
                });
            }));
        } else {
            GameManager.instance.HandleLevelOpen(() => {
                GameManager.instance.OpenPanel_NewPlayer((_rewardCount) => {
                    GameManager.instance.HandleReview(_rewardCount);
                });
            });
        }

        // Dispatched right away, before the delayed attendance chain runs.
        EventBusSystem.EventBus.Dispatch(GameEventType.ChangeScene, SceneType.title);
    }

    private IEnumerator DoAfterDelay(float _delay, Action _do) {
        // WaitForSeconds uses scaled time, so a time scale of 0 would hold the action back.
        yield return new WaitForSeconds(_delay);
        _do();
    }

    private void OnClick_Leaderboard() {
        SingletonMB<SocialControl>.instance.ShowLeaderboard(null);
    }

    private void OnClick_Option() {
        GameManager.instance.ChangeTo(SceneType.Option);
    }

    private void OnClick_Shop() {
        GameManager.instance.OpenPopup(PopupType.shop);
    }

    private void OnClick_PlayerSelect() {
        GameManager.instance.OpenPopup(PopupType.playerSelect);
    }

    private void OnClick_Test() {
        Heyzap.HZInterstitialAd.Show();
    }

    private void OnClick_PromotionTest() {
        // The video and incentivized tests show an ad only when Heyzap reports one available; the
        // interstitial test shows without a check.
        if (Heyzap.HZVideoAd.IsAvailable()) {
            Heyzap.HZVideoAd.Show();
        }
    }

    private void OnClick_Test2() {
        if (Heyzap.HZIncentivizedAd.IsAvailable()) {
            Heyzap.HZIncentivizedAd.Show();
        }
    }

    private void OnClick_AD() {
        Debug.Log("[ZQ] Click Title AD");
        SingletonMB<HeyzapControl>.instance.ShowRewardVideo(() => {
            // Records the reward time as a local-time string in UserStorage.TIME_FORMAT, taken
            // when the video callback runs.
            UserStorage.RewardedTimeFromTitle = DateTime.Now.ToString(UserStorage.TIME_FORMAT);
            
            PanelHintStageReward panel = GameManager.instance.OpenPopup(PopupType.hintStageReward) as PanelHintStageReward;
            // If the opened popup is not a PanelHintStageReward, the reward amount is never set.
            if (null == panel) {
                return;
            }
            
            panel.Set(Constants.REWARD_COUNT_TITLE, PanelHintStageReward.Mode.Bonus);
        });
    }
}
