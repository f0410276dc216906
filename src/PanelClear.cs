/*
 * Stage-clear popup that shows the result text, move count, level mark and player, then plays the
 * tweens and sound of each earned star. Set arms an Invoke timer that fires when the last earned
 * star's first tween ends. Until then the skip control is enabled and the navigation buttons are
 * hidden. Skipping cancels the timer, jumps the star tweens to their end values and runs the same
 * end step. That step enables navigation, unpauses the music and calls the opening-end action.
 * Navigation buttons close the popup and call the actions passed to Set. On the final stage of the
 * last level, the next button stays hidden.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PanelClear : PopupBase {
	[SerializeField] private List<GameObject> stars;
	[SerializeField] private List<GameObject> starParticles;
	[SerializeField] private UILabel lblResult;
	[SerializeField] private UILabel lblMove;
	[SerializeField] private UIButton btnStages;
	[SerializeField] private GameObject stageButtonDesc;
	[SerializeField] private UIButton btnReplay;
	[SerializeField] private GameObject replaytButtonDesc;
	[SerializeField] private UIButton btnNext;
	[SerializeField] private GameObject nextButtonDesc;
	[SerializeField] private UIButton btnActSkip;
	[SerializeField] private UIButton btnPlayerSelect;
	[SerializeField] private LevelMark levelMark;
	[SerializeField] private CurPlayer curPlayer;
	[SerializeField] private GameObject clearDesc;

	/// <summary>
	/// One tweener list and one sound per star, in the same order as stars; both are filled once in
	/// InitStar.
	/// </summary>
	private List<List<UITweener>> tweensForStar;
	private List<UIPlayAudiotoolkit> soundsForStar;

	private string moveString = string.Empty;	
	private string resultString_1 = string.Empty;
	private string resultString_2 = string.Empty;
	private string resultString_3 = string.Empty;

	/// <summary>
	/// True on the end stage of level 4 or above; it keeps the next button hidden and its click
	/// ignored.
	/// </summary>
	private bool lockNextButton = false;

	private Action onOpeningActEnd = () => {};
	private Action onClickStages = () => {};
	private Action onClickNext = () => {};
	private Action onClickReplay = () => {};



	// Public Methods.
	public override void Init(Qualetro.PopupType _popupType) {
		base.Init(_popupType);

		curPlayer.Init();
		InitStar();

		EventDelegate.Set(btnStages.onClick, OnClick_Stages);
		EventDelegate.Set(btnReplay.onClick, OnClick_Replay);
		EventDelegate.Set(btnNext.onClick, OnClick_Next);
		EventDelegate.Set(btnPlayerSelect.onClick, OnClick_PlayerSelect);
		EventDelegate.Set(btnActSkip.onClick, OnClick_ActSkip);
	}

	public override void Open(Action _onFinishOpening, Action _onClose) {
		base.Open(_onFinishOpening, _onClose);

		// The music stays paused through the star act and is unpaused in OnOpeningActEnd.
		GameManager.instance.PauseBgm(0.1f);
	}

	public override void Close(bool _tween) {
		base.Close(_tween);

		GameManager.instance.HideCrossPromotion();
	}

	public void Set(int _totalMove, int _bestMove, int _starNum, Qualetro.GameClearResult _result, Action _onOpeningActEnd, Action _onClickStages, Action _onClickNext, Action _onClickReplay) {
		this.onOpeningActEnd = _onOpeningActEnd;
		this.onClickStages = _onClickStages;
		this.onClickNext = _onClickNext;
		this.onClickReplay = _onClickReplay;

		// Must be set before SetButtonsActive, which reads it.
		lockNextButton = IsMaxStageOfMaxLevel();

		// The skip control's enabled state marks the act as running; the back-button handler and
		// OnOpeningActEnd rely on this.
		SetSkipButtonActive(true);
		SetButtonsActive(false);
		SetTexts();
		SetResult(_result);
		SetStars(_starNum);
		SetMove(_totalMove);

		levelMark.Set();
		curPlayer.Set();

		PlayOpeningActEndTimer(_starNum);
	}

	public void OnClickByAndroidBackButton() {
		// While the act runs, back skips it. Afterwards back acts as the next button, which does
		// nothing when the next button is locked or the buttons are disabled.
		if(true == btnActSkip.isEnabled) {
			OnClick_ActSkip();
		}
		else {
			OnClick_Next();
		}
	}



	// Private Methods.
	private void InitStar() {
		tweensForStar = new List<List<UITweener>>();
		soundsForStar = new List<UIPlayAudiotoolkit>();

		for(int i=0; i<stars.Count; ++i) {
			List<UITweener> tweens = new List<UITweener>(stars[i].GetComponentsInChildren<UITweener>());
			UIPlayAudiotoolkit sound = stars[i].GetComponentInChildren<UIPlayAudiotoolkit>();
			tweensForStar.Add(tweens);
			soundsForStar.Add(sound);
		}
	}

	private void SetButtonsActive(bool _enabled) {
		btnStages.gameObject.SetActive(_enabled);
		stageButtonDesc.SetActive(_enabled);
		btnReplay.gameObject.SetActive(_enabled);
		replaytButtonDesc.SetActive(_enabled);
		btnPlayerSelect.gameObject.SetActive(_enabled);

		if(true == lockNextButton) {
			nextButtonDesc.SetActive(false);
			btnNext.gameObject.SetActive(false);
		}
		else {
			nextButtonDesc.SetActive(_enabled);
			btnNext.gameObject.SetActive(_enabled);
		}

		// The clear description is shown only while the navigation buttons are hidden.
		clearDesc.SetActive(!_enabled);
	}

	private void PlayTweens(List<UITweener> _tweens) {
		for(int i=0; i<_tweens.Count; ++i) {
			_tweens[i].ResetToBeginning();
			_tweens[i].PlayForward();
		}
	}

	private void SkipTweens(List<UITweener> _tweens) {
		for(int i=0; i<_tweens.Count; ++i) {
			// Disabling stops the tween. Writing the end value applies the final alpha, scale or
			// position, and other tweener types are left where they stopped.
			_tweens[i].enabled = false;
			if(_tweens[i] is TweenAlpha) {
				TweenAlpha tempTween = _tweens[i] as TweenAlpha;
				tempTween.value = tempTween.to;
			}
			else if(_tweens[i] is TweenScale) {
				TweenScale tempTween = _tweens[i] as TweenScale;
				tempTween.value = tempTween.to;
			}
			else if(_tweens[i] is TweenPosition) {
				TweenPosition tempTween = _tweens[i] as TweenPosition;
				tempTween.value = tempTween.to;
			}
		}
	}

	private void PlaySound(UIPlayAudiotoolkit _sound) {
		_sound.Play();
	}

	private bool IsButtonsDisabled() {
		// Treats the stages button's isEnabled as the state of all navigation buttons.
		return false == btnStages.isEnabled;
	}

	private bool IsMaxStageOfMaxLevel() {
		int endID = SingletonMB<TablePuzzle>.instance.GetEndStageID(GlobalData.CurLevel);
		// The ultimate level's end stage gives true; the super level's end stage still allows next.
		return endID == GlobalData.CurStageID && IsMaxLevel(GlobalData.CurLevel);
	}

	private bool IsMaxLevel(Qualetro.Level _level) {
		return _level >= Qualetro.Level.ultimate;
	}

	private void SetSkipButtonActive(bool _enabled) {
		btnActSkip.isEnabled = _enabled;
	}

	private void SetTexts() {
		resultString_1  = Localization.Get( "PS_UI_0041", true );
		resultString_2  = Localization.Get( "PS_UI_0020", true );
		resultString_3  = Localization.Get( "PS_UI_0042", true );
		moveString	= Localization.Get( "PS_UI_0017", true );
	}

	private void SetResult(Qualetro.GameClearResult _result) {
		string resultString = string.Empty;
		switch(_result) {
		case Qualetro.GameClearResult.good: resultString = resultString_1; break;
		case Qualetro.GameClearResult.great: resultString = resultString_2; break;
		// Any other result leaves the label empty.
		case Qualetro.GameClearResult.perfact: resultString = resultString_3; break;
		}
		lblResult.text = resultString;
	}

	private void SetStars(int _starNum) {
		for(int i=0; i<stars.Count; ++i) {
			stars[i].SetActive(false);
			starParticles[i].SetActive(false);
		}

		// Stars are earned in order, so _starNum 2 lights stars 0 and 1; each needs matching
		// starParticles, tweensForStar and soundsForStar entries.
		for(int i=0; i<_starNum; ++i) {
			stars[i].SetActive(true);
			starParticles[i].SetActive(true);
			PlayTweens(tweensForStar[i]);
			PlaySound(soundsForStar[i]);
		}
	}

	private void SetMove(int _totalMove) {
		lblMove.text = string.Format("{0}: {1}", moveString, _totalMove);
	}

	private void PlayOpeningActEndTimer(int _starNum) {
		// Uses the first tweener of the last earned star: a delay of 0.6 and a duration of 0.4 end
		// the act after 1.0 s. _starNum must be at least 1 for this index.
		UITweener lastTween = tweensForStar[_starNum-1][0];
		float delay = lastTween.delay + lastTween.duration;

		// Invoked by method name, so renaming OnOpeningActEnd also breaks the CancelInvoke in
		// StopOpeningActEndTimer.
		Invoke("OnOpeningActEnd", delay);
	}

	private void StopOpeningActEndTimer() {
		CancelInvoke("OnOpeningActEnd");
	}

	private void OnOpeningActEnd() {
		// Turning skip off tells the back-button handler that the act is over.
		SetSkipButtonActive(false);
		SetButtonsActive(true);
		GameManager.instance.UnpauseBgm(3f);
		onOpeningActEnd();
	}

	private void OnClick_Stages() {
		if(true == IsButtonsDisabled()) { return; }

		GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.clear);
		onClickStages();
	}

	private void OnClick_Replay() {
		if(true == IsButtonsDisabled()) { return; }

		GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.clear);
		onClickReplay();
	}

	private void OnClick_Next() {
		if(true == IsButtonsDisabled()) { return; } 
		if(true == lockNextButton) { return; }
		GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.clear);
		onClickNext();
	}

	private void OnClick_PlayerSelect() {
		if(true == IsButtonsDisabled()) { return; }

		GameManager.instance.PauseCrossPromotion();
		// Cross promotion is paused while player selection opens and is resumed by the callback
		// passed to OpenPopup.
		GameManager.instance.OpenPopup(Qualetro.PopupType.playerSelect, delegate {
			GameManager.instance.ResumeCrossPromotion();
		});
	}

	private void OnClick_ActSkip() {
		// Cancelled first so that the end step does not run again when the timer would have fired.
		StopOpeningActEndTimer();

		// Particles are hidden only on skip; after a normal finish they stay as SetStars left
		// them.
		for(int i=0; i<starParticles.Count; ++i) {
			starParticles[i].SetActive(false);
		}
		// Skips the tweens of every star, earned or not; the objects of unearned stars stay
		// inactive.
		for(int i=0; i<tweensForStar.Count; ++i) {
			SkipTweens(tweensForStar[i]);
		}

		OnOpeningActEnd();
	}

	private IEnumerator DoAfterDelay(float _delay, Action _do) {
		yield return new WaitForSeconds(_delay);
		_do();
	}
}
