/*
 * Replays every UITweener under this object from the start and calls the given callback when the
 * one with the largest delay plus duration finishes. The finish handler is bound once in Awake, so
 * Play only swaps the callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HintStageEnterAct : MonoBehaviour {

	private List<UITweener> tweeners;
	private Action onEnd = () => {};



	// Public Methods.
	public void Play(Action _onEnd) {
		onEnd = _onEnd;

		for(int i=0; i<tweeners.Count; i++) {
			tweeners[i].ResetToBeginning();
			tweeners[i].PlayForward();
		}
	}



	// Private Methods.
	private void Awake() {
		InitTweeners();
	}

	private void InitTweeners() {
		tweeners = new List<UITweener>(GetComponentsInChildren<UITweener>());
		UITweener tweener = GetLongestTweener(tweeners);
		EventDelegate.Set(tweener.onFinished, OnEndAct);
	}

	private UITweener GetLongestTweener(List<UITweener> _tweeners) {
		// Strict comparison keeps the earliest tweener on ties; with spans 0.5 and 0.5, index 0
		// wins.
		UITweener maxTweener = _tweeners[0];
		float curTime = 0f;
		float maxTime = 0f;

		for(int i=0; i<_tweeners.Count; i++) {
			curTime = _tweeners[i].duration + _tweeners[i].delay;
			if(maxTime < curTime) {
				maxTime = curTime;
				maxTweener = _tweeners[i];
			}
		}

		return maxTweener;
	}

	private void OnEndAct() {
		onEnd();
	}
}
