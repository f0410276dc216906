/*
 * Drives the in-game hint button as three UIButton objects, of which SetState keeps exactly one
 * active. The normal button opens the hint popup. Confirming there deducts the stage's hint cost
 * and counts a use; the rewarded-video path skips that. Both then switch to the using button, and
 * clicks then toggle between using and paused. Each click dispatches a ClickIngameButton event
 * with its own label.
 */
using UnityEngine;
using Qualetro.EventBusSystem;
using System;
using System.Collections.Generic;

public class HintButton : MonoBehaviour {
	/// <summary>
	/// Order must match the State enum (0 Normal, 1 Using, 2 Pause), since Awake and SetState index
	/// this list directly.
	/// </summary>
	[SerializeField] private List<UIButton> states;
	[SerializeField] private UILabel lblHintNum;

	private Action onUse = () => {};
	private Action onPause = () => {};

	private enum State {
		Normal, Using, Pause
	}



	// Public Methods.
	public void Init(Action _onUse, Action _onPause) {
		onUse = _onUse;
		onPause = _onPause;
	}

	public void Set() {
		SetState(State.Normal);
		UpdateHintCount();
	}

	public void UpdateHintCount() {
		lblHintNum.text = UserStorage.Hint.ToString();
	}

	public void SetPause() {
		SetState(State.Pause);
		onPause();
	}

	public void UseHint() {
		SetState(State.Using);
		onUse();
	}



	// Private Methods.
	private void Awake() {
		EventDelegate.Set(states[0].onClick,	OnClick_Normal	);
		EventDelegate.Set(states[1].onClick,	OnClick_Using	);
		EventDelegate.Set(states[2].onClick,	OnClick_Pause	);
	}

	private void SetState(State _state) {
		for(int i=0; i<states.Count; i++) {
			states[i].gameObject.SetActive(false);
		}
		states[(int)_state].gameObject.SetActive(true);
	}

	private void OnClick_Normal() {
		PanelHint popup_hint = GameManager.instance.OpenPopup(Qualetro.PopupType.hint) as PanelHint;
		// If the opened popup is not a PanelHint, the click does nothing and no event is
		// dispatched.
		if(null == popup_hint) { return; }
		popup_hint.Set(delegate { 
						UserStorage.Hint -= GameManager.instance.GetHintCountForUseInCurrentStage();
						UserStorage.HintUseTimes++;
						UseHint(); 
		}, delegate {
						UseHint(); 
		});
		EventBus.Dispatch(Qualetro.GameEventType.ClickIngameButton, "Hint");
	}

	private void OnClick_Using() {
		SetPause();
		EventBus.Dispatch(Qualetro.GameEventType.ClickIngameButton, "PauseHint");
	}

	private void OnClick_Pause() {
		EventBus.Dispatch(Qualetro.GameEventType.ClickIngameButton, "ResumeHint");
		UseHint();
	}
}
