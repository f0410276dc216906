/*
 * Plays the hint reward animation. Set adds the reward to the stored hint count at once and shows
 * the banner for the mode. When opening finishes, up to one flying icon per rewardList entry is
 * launched, and each adds its share to the on-screen counter as it lands. Icon timing lives in the
 * nested Reward, which chains a grow-in tween into a fly-to-target shrink tween. Init must run
 * before Open, because it builds the Reward wrappers that every later step indexes.
 */
using System.Collections;
using System.Collections.Generic;
using Qualetro.EventBusSystem;
using UnityEngine;

public class PanelHintStageReward : PopupBase
{
    private enum ActStep
    {
        Step_0,
        Step_1,
    }

    /// <summary>
    /// Wraps one icon whose object carries two TweenPosition and two TweenScale components; index 0
    /// of each is the grow-in phase and index 1 the fly-away phase, following the component order
    /// on the object.
    /// </summary>
    private class Reward
    {
        private GameObject root = null;
        private TweenPosition tweenStart = null;
        private TweenPosition tweenEnd = null;
        private TweenScale tweenStartScale = null;
        private TweenScale tweenEndScale = null;

        public Reward(GameObject _root, Transform endTarget, EventDelegate.Callback _onActEnd)
        {
            root = _root;

            var tweenPosition = _root.GetComponents<TweenPosition>();
            tweenStart = tweenPosition[0];
            tweenEnd = tweenPosition[1];
            var tweenScale = _root.GetComponents<TweenScale>();
            tweenStartScale = tweenScale[0];
            tweenEndScale = tweenScale[1];

            tweenStart.from = Vector3.zero;
            // Captured once here, so the constructor must run while the icon sits at its layout
            // position; Play later moves it to zero.
            tweenStart.to = _root.transform.localPosition;

            tweenStartScale.from = Vector3.zero;
            tweenStartScale.to = Vector3.one;
            tweenStartScale.duration = tweenStart.duration;
            tweenStartScale.delay = tweenStart.delay;

            tweenEnd.from = tweenStart.to;
            tweenEnd.to = endTarget.localPosition;
            // The fly-away phase waits for the grow-in to finish; e.g. a start delay of 0.1 and
            // duration of 0.5 give an end delay of 0.6.
            tweenEnd.delay = tweenStart.duration + tweenStart.delay;

            tweenEndScale.from = Vector3.one;
            tweenEndScale.to = Vector3.zero;
            tweenEndScale.duration = tweenEnd.duration;
            tweenEndScale.delay = tweenEnd.delay;
            tweenEndScale.SetOnFinished(_onActEnd);
        }

        /// <summary>
        /// Time from Play until the icon vanishes; an end delay of 0.6 and duration of 0.4 return
        /// 1.0.
        /// </summary>
        public float GetTweenEndingTime()
        {
            return tweenEnd.delay + tweenEnd.duration;
        }

        public void SetActive(bool _enabled)
        {
            root.SetActive(_enabled);
        }

        public void Play()
        {
            tweenStart.ResetToBeginning();
            tweenStart.PlayForward();
            tweenStartScale.ResetToBeginning();
            tweenStartScale.PlayForward();
            tweenEnd.ResetToBeginning();
            tweenEnd.PlayForward();
            tweenEndScale.ResetToBeginning();
            tweenEndScale.PlayForward();

            // Puts the icon at the tween start values at once, so it does not show at its previous
            // position or size while the tweens are still in their delay.
            root.transform.localPosition = tweenStart.from;
            root.transform.localScale = tweenStartScale.from;
        }
    }

    public enum Mode
    {
        Bonus,      // 보너스 힌트 보상
        Purchase    // 힌트 구매 보상
    }

    //-- Constants
    private readonly float TWEEN_DELAY = 0.1f;

    //-- Editor Property
    [SerializeField]
    private NumberPlusActor hintNumActor = null;
    [SerializeField]
    private List<Animation> actSteps = null;
    [SerializeField]
    private Transform rewardEndTarget = null;
    [SerializeField]
    private List<GameObject> rewardList = null;
    [SerializeField]
    private UILabel lblHintCount = null;
    [SerializeField]
    private List<GameObject> modes = null;

    //-- Property
    private int remainHintNumForAct = 0;
    private int hintNumPerReward = 0;
    private int rewardNum = 0;
    private List<Reward> rewards = new List<Reward>();
    private Coroutine actCoroutine = null;

    public override void Init(Qualetro.PopupType _popupType)
    {
        base.Init(_popupType);

        for (int i = 0; i < rewardList.Count; i++)
        {
            rewards.Add(new Reward(rewardList[i], rewardEndTarget, OnRewardActEnd));
        }
    }

    public void Set(int _rewardNum, Mode _mode)
    {
        this.rewardNum = _rewardNum;

        // The stored total is raised here, before any animation, so closing early still keeps the
        // reward.
        UserStorage.Hint += rewardNum;
        lblHintCount.text = string.Format("+{0}", _rewardNum.ToString());

        SetMode(_mode);
    }

    private void SetMode(Mode _mode)
    {
        for (int i = 0; i < modes.Count; i++)
        {
            modes[i].SetActive(false);
        }

        // The modes list must follow the enum order: Bonus at index 0, Purchase at index 1.
        modes[((int)_mode)].SetActive(true);
    }

    private void OnRewardActEnd()
    {
        // Clamping to the remainder keeps the added total equal to rewardNum; 7 hints over 5 icons
        // with a share of 2 add 2, 2, 2, 1, then 0.
        var plusVal = Mathf.Min(remainHintNumForAct, hintNumPerReward);
        hintNumActor.Plus(plusVal, TWEEN_DELAY, () => { });
        remainHintNumForAct -= plusVal;
    }

    //-- PopupPanel Life Cycle
    public override void Open(System.Action _onFinishOpening, System.Action _onClose)
    {
        base.Open(_onFinishOpening, _onClose);

        SetStep(ActStep.Step_0);
        actSteps[((int)ActStep.Step_0)].Stop();

        hintNumActor.Init(UserStorage.Hint);
    }

    protected override void OnFinishOpening()
    {
        base.OnFinishOpening();

        actSteps[((int)ActStep.Step_0)].Play();

        remainHintNumForAct = rewardNum;
        // One icon per hint when there are fewer hints than icons; e.g. 3 hints with 5 icons
        // launch 3.
        int rewardActCount = remainHintNumForAct < rewardList.Count ? remainHintNumForAct : rewardList.Count;
        // Rounds up so the icons cover every hint; 7 over 5 icons gives ceil(1.4) = 2.
        hintNumPerReward = (int)Mathf.Ceil((float)remainHintNumForAct / rewardActCount);

        SetClosingTimer(rewardActCount);
        SetStep(ActStep.Step_1);
        if(null != actCoroutine)
        {
            StopCoroutine(actCoroutine);
        }

        actCoroutine = StartCoroutine(PlayRewardAct_Coroutine(rewardActCount));
    }

    private void SetClosingTimer(int _rewardNumForAct)
    {
        // The last icon starts after count times TWEEN_DELAY and then runs the first icon's tween
        // length, so every icon is taken to share that timing; 5 icons with 1.0 s tweens close at
        // 1.5 s.
        var timing = _rewardNumForAct * TWEEN_DELAY + rewards[0].GetTweenEndingTime();
        StartCoroutine(DoAfterDelay(timing, DoFinalProcessAndClose));
    }

    private void SetStep(ActStep _step)
    {
        for (int i = 0; i < actSteps.Count; i++)
        {
            actSteps[i].gameObject.SetActive(false);    
        }

        actSteps[((int)_step)].gameObject.SetActive(true);
    }

    private IEnumerator PlayRewardAct_Coroutine(int _rewardActCount)
    {
        // Init
        for (int i = 0; i < rewards.Count; i++)
        {
            rewards[i].SetActive(false);
        }

        for (int i = 0; i < _rewardActCount; i++)
        {
            yield return new WaitForSeconds(TWEEN_DELAY);

            var reward = rewards[i];
            reward.SetActive(true);
            reward.Play();
            AudioController.Play("SFX_UI_HintAppear");
            // The collect sound plays 0.4 s before the icon vanishes; with a 1.0 s tween, that is
            // 0.6 s after it starts.
            StartCoroutine(DoAfterDelay(reward.GetTweenEndingTime() - 0.4f, 
                                        () => {
                                            AudioController.Play("SFX_UI_HintCollect");
                                        }
                                        ));
        }
        actCoroutine = null;
    }

    private IEnumerator DoAfterDelay(float _delay, System.Action _do)
    {
        yield return new WaitForSeconds(_delay);
        _do();
    }

    private void DoFinalProcessAndClose()
    {
        // Sets the counter straight to the stored total in case increments are still animating,
        // then waits 0.3 s before closing.
        hintNumActor.SetNumberDirectly(UserStorage.Hint);
        StartCoroutine(DoAfterDelay(0.3f, () =>
        {
            GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.hintStageReward);
        }));
    }
}
