/*
 * Hint confirmation popup that shows the normal layout when UserStorage.Hint covers the current
 * stage's hint cost, and the no-hint layout otherwise. Set stores the OK and reward actions and
 * picks the layout. A ChangeHintCount event, subscribed in Init, picks the layout again. OK closes
 * the popup and calls the OK action. Either rewarded-video button closes it and calls the reward
 * action, but only from the video callback. Shop opens the shop popup on top of this one.
 */
using UnityEngine;
using Qualetro.EventBusSystem;
using System;

public class PanelHint : PopupBase {
	[SerializeField] private UIButton btnCancel;
	[SerializeField] private UIButton btnOK;
	[SerializeField] private UIButton btnShop;
	[SerializeField] private RewardAdButton normalRewardButton;
	[SerializeField] private RewardAdButton noHintRewardButton;
	[SerializeField] private GameObject modeNormal;
	[SerializeField] private GameObject modeNoHint;

	private Action onClickOk = () => {};
	private Action onReward = () => {};



	// Public Methods.
	public override void Init(Qualetro.PopupType _popupType) {
		base.Init(_popupType);
		EventBus.Subscribe<Qualetro.GameEventType>(OnGameEvent);

		EventDelegate.Set(btnCancel.onClick, OnClick_Cancel);
		EventDelegate.Set(btnOK.onClick, OnClick_OK);
		EventDelegate.Set(btnShop.onClick, OnClick_Shop);

		normalRewardButton.Init(OnClick_AD);
		noHintRewardButton.Init(OnClick_AD);
	}

	public void Set(Action _onClickOk, Action _onReward) {
		onClickOk = _onClickOk;
		onReward = _onReward;

		SetMode();
	}



	// Private Methods.
	private void SetMode() {
		modeNormal.SetActive(false);
		modeNoHint.SetActive(false);

		if(CanHintUse()) {
			modeNormal.SetActive(true);
		}
		else {
			modeNoHint.SetActive(true);
		}
	}

	private bool CanHintUse() {
		// Equal counts allow use: a cost of 2 with 2 hints shows the normal layout.
		return GameManager.instance.GetHintCountForUseInCurrentStage() <= UserStorage.Hint;
	}

	private void OnClick_Cancel() {
		GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.hint);
	}

	private void OnClick_OK() {
		GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.hint);
		onClickOk();
	}

	private void OnClick_Shop() {
		GameManager.instance.OpenPopup(Qualetro.PopupType.shop);
	}

	private void OnClick_AD() {
		SingletonMB<HeyzapControl>.instance.ShowRewardVideo(delegate {
			GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.hint);
			onReward();
		});
	}

	private void OnGameEvent(Qualetro.GameEventType _e) {
		switch(_e) {
		case Qualetro.GameEventType.ChangeHintCount: SetMode(); break;
		}
	}
}
