/*
 * Exit confirmation popup: the close button dismisses it without a tween, and the yes button ends
 * the app through Application.Quit.
 */
using UnityEngine;

public class PanelExitGame : PopupBase {
	[SerializeField] private UIButton btnClose;
	[SerializeField] private UIButton btnYes;


	// Public Methods.
	public override void Init(Qualetro.PopupType _popupType) {
		base.Init(_popupType);

		EventDelegate.Set(btnClose.onClick, OnClick_Close);
		EventDelegate.Set(btnYes.onClick, OnClick_Yes);
	}



	// Private Methods.
	private void OnClick_Close() {
		GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.exitGame);
	}

	private void OnClick_Yes() {
		Application.Quit();
	}
}
