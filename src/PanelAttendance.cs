/*
 * Daily attendance popup that grants a random hint amount, which is doubled if the player watches
 * a rewarded video instead of pressing OK. The full amount goes into UserStorage.Hint at once. Up
 * to rewardList.Count icons then fly one by one toward rewardEndTarget. Each adds its share to the
 * animated counter when its shrink tween ends. A timer sized from the icon count and the tween
 * length then snaps the counter to the stored total, shows the close button and clears isActing,
 * which CanClose reports. Open resets the panel to step 0, and OnFinishOpening starts that step's
 * animation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PanelAttendance : PopupBase {
	[SerializeField] private UIButton btnOK;
	[SerializeField] private RewardAdButton rewardButton;
	[SerializeField] private UIButton btnClose;
	[SerializeField] private NumberPlusActor hintNumActor;
	[SerializeField] private List<Animation> actSteps;
	[SerializeField] private Transform rewardEndTarget;
	[SerializeField] private List<GameObject> rewardList;
	[SerializeField] private UILabel lblHintCount;

	/// <summary>
	/// Weight per amount: entry i is how many tickets the amount i+1 gets. For example, {3,1} draws
	/// 1 hint with odds of 3 in 4 and 2 hints with odds of 1 in 4.
	/// </summary>
	[SerializeField] private int[] randomRates;
	
	private List<Reward> rewards = new List<Reward>();
	private readonly float TWEEN_DELAY = 0.1f;
	/// <summary>
	/// Hints not yet added to the counter; each finished icon subtracts its share.
	/// </summary>
	private int remainHintNumForAct = 0;
	private int hintNumPerReward = 0;
	private bool isActing = false;
	private Coroutine actCoroutine;

	private enum ActStep {
		Step_0, Step_1
	}


	// Public Methods.
	public override void Init(Qualetro.PopupType _popupType) {
		base.Init(_popupType);
		
		EventDelegate.Set(btnOK.onClick, OnClick_OK);
		rewardButton.Init(OnClick_AD);
		EventDelegate.Set(btnClose.onClick, OnClick_Close);

		// One Reward wrapper per icon, each reporting to OnRewardActEnd when its last tween ends.
		for(int i=0; i<rewardList.Count; i++) {
			rewards.Add(new Reward(rewardList[i], rewardEndTarget, OnRewardActEnd));
		}
	}

	public bool CanClose() {
		return false == isActing;
	}

	private void OnRewardActEnd() {
		// The last icon may carry less: 5 hints over 3 icons at 2 each adds 2, 2 and then 1.
		int hintNumForTween = Mathf.Min(remainHintNumForAct, hintNumPerReward);
		hintNumActor.Plus(hintNumForTween, TWEEN_DELAY, delegate {
		});
		remainHintNumForAct -= hintNumForTween;
	}

	public override void Open(Action _onFinishOpening, Action _onClose) {
		base.Open(_onFinishOpening, _onClose);
		isActing = true;
		SetStep(ActStep.Step_0);
		actSteps[0].Stop();
		btnOK.gameObject.SetActive(true);
		rewardButton.gameObject.SetActive(true);
		// The close button stays hidden until the timer from SetClosingTimer fires.
		btnClose.gameObject.SetActive(false);

		// The counter starts from the total before the reward is added.
		hintNumActor.Init(UserStorage.Hint);
	}

	protected override void OnFinishOpening() {
		base.OnFinishOpening();
		actSteps[0].Play();
	}
	
	private void SetStep(ActStep _step) {
		for(int i=0; i<actSteps.Count; i++) {
			actSteps[i].gameObject.SetActive(false);
		}

		actSteps[(int)_step].gameObject.SetActive(true);
	}

	private void HandleReward(int _rewardNum) {
		lblHintCount.text = string.Format("+{0}", _rewardNum.ToString());
		remainHintNumForAct = _rewardNum;

		// Caps the icons at rewardList.Count: 5 hints with 3 icons plays 3 icons, and 2 hints
		// plays 2.
		int rewardNumForAct = remainHintNumForAct < rewardList.Count ? remainHintNumForAct : rewardList.Count;
		// Rounded up so the icons together cover the whole reward; 5 / 3 = 1.67 becomes 2.
		hintNumPerReward = (int)Mathf.Ceil((float)remainHintNumForAct / rewardNumForAct);
		// The whole reward is stored up front; the icons only animate the counter.
		UserStorage.Hint += remainHintNumForAct;
		UserStorage.FirstAttendance = false;

		btnOK.gameObject.SetActive(false);
		rewardButton.gameObject.SetActive(false);

		SetClosingTimer(rewardNumForAct);
		SetStep(ActStep.Step_1);
		// Stops an earlier run so that two coroutines do not drive the same icons.
		if(null != actCoroutine) {
			StopCoroutine(actCoroutine);
		}
		actCoroutine = StartCoroutine(PlayRewardAct_Coroutine(rewardNumForAct));
	}

	private void SetClosingTimer(int _rewardNumForAct) {
		// The last icon starts at count × TWEEN_DELAY and ends one full icon tween later; 3 icons
		// with tweens ending at 1.5 s give 0.3 + 1.5 = 1.8 s.
		float endTime = (_rewardNumForAct * TWEEN_DELAY) + rewards[0].GetTweenEndingTime();

		StartCoroutine(DoAfterDelay(endTime, delegate { 
			// Sets the label straight to the stored total, whatever the per-icon additions
			// reached.
			hintNumActor.SetNumberDirectly(UserStorage.Hint);
			btnClose.gameObject.SetActive(true);
			isActing = false;
		}));
	}

	private void OnClick_OK() {
		HandleReward(GetAddedHintNum());
	}

	private void OnClick_AD() {
		SingletonMB<HeyzapControl>.instance.ShowRewardVideo(delegate {
			// The video callback draws its own random amount and doubles it.
			HandleReward(GetAddedHintNum() * 2);
		});
	}

	// Rewards.
	private IEnumerator PlayRewardAct_Coroutine(int _rewardActCount) {
		// Reset.
		for(int i=0; i<rewards.Count; i++) {
			rewards[i].SetActive(false);
		}

		// Reward Act.
		for(int i=0; i<_rewardActCount; i++) {
			// The wait comes before each icon, so icon i starts at (i + 1) × TWEEN_DELAY.
			yield return new WaitForSeconds(TWEEN_DELAY);

			rewards[i].SetActive(true);
			rewards[i].Play();
			AudioController.Play("SFX_UI_HintAppear");

			// The collect sound plays 0.4 s before this icon's final tween ends.
			StartCoroutine(DoAfterDelay(rewards[i].GetTweenEndingTime() - 0.4f, delegate {
				AudioController.Play("SFX_UI_HintCollect");
			}));
		}
	}

	/// <summary>
	/// Wraps one icon that has two TweenPosition and two TweenScale components, taken in component
	/// order. The first pair grows the icon from the origin to its placed position. The second pair
	/// shrinks it while moving it to the end target, starting when the first pair ends.
	/// </summary>
	private class Reward {
		private GameObject root;
		private TweenPosition tweenStart;
		private TweenPosition tweenEnd;
		private TweenScale tweenStartScale;
		private TweenScale tweenEndScale;

		public Reward(GameObject _root, Transform endTarget, EventDelegate.Callback _onActEnd) {
			root = _root;
			TweenPosition[] tweens = _root.GetComponents<TweenPosition>();
			tweenStart = tweens[0];
			tweenEnd = tweens[1];
			TweenScale[] scales = _root.GetComponents<TweenScale>();
			tweenStartScale = scales[0];
			tweenEndScale = scales[1];

			// The target position is the icon's placement, read once here.
			tweenStart.from = Vector3.zero;
			tweenStart.to = _root.transform.localPosition;
			tweenStartScale.from = Vector3.zero;
			tweenStartScale.to = Vector3.one;
			tweenStartScale.duration = tweenStart.duration;
			tweenStartScale.delay = tweenStart.delay;

			tweenEnd.from = tweenStart.to;
			tweenEnd.to = endTarget.localPosition;
			// Chains the second move to begin exactly when the first finishes.
			tweenEnd.delay = tweenStart.duration + tweenStart.delay;
			tweenEndScale.from = Vector3.one;
			tweenEndScale.to = Vector3.zero;
			tweenEndScale.duration = tweenEnd.duration;
			tweenEndScale.delay = tweenEnd.delay;
			// Only the final shrink reports the end, so each icon calls back once per play.
			tweenEndScale.SetOnFinished(_onActEnd);
		}

		public float GetTweenEndingTime() {
			return tweenEnd.delay + tweenEnd.duration;
		}

		public void SetActive(bool _enabled) {
			root.SetActive(_enabled);
		}

		public void Play() {
			tweenStart.ResetToBeginning();
			tweenStart.PlayForward();
			tweenStartScale.ResetToBeginning();
			tweenStartScale.PlayForward();
			tweenEnd.ResetToBeginning();
			tweenEnd.PlayForward();
			tweenEndScale.ResetToBeginning();
			tweenEndScale.PlayForward();

			// Puts the icon at its start pose immediately, rather than waiting for the tweens to
			// update.
			root.transform.localPosition = tweenStart.from;
			root.transform.localScale = tweenStartScale.from;
		}
	}

	private void OnClick_Close() {
		GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.attendance);
	}

	private int GetAddedHintNum() {
		List<int> rates = new List<int>();

		// Builds a ticket list; {3,1} yields [1,1,1,2].
		for(int i=0; i< randomRates.Length; i++) {
			for(int j=0; j< randomRates[i]; j++) {
				rates.Add(i + 1);
			}
		}

		// Reseeds from the current millisecond before every draw.
		UnityEngine.Random.seed = System.DateTime.Now.Millisecond;
		// The integer Range excludes its upper bound, so the index stays inside the list.
		int randomIdx = UnityEngine.Random.Range(0, rates.Count);
		return rates[randomIdx];
	}

	private IEnumerator DoAfterDelay(float _delay, Action _do) {
		yield return new WaitForSeconds(_delay);
		_do();
	}
}
