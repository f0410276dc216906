/*
 * Credits popup whose only control, the close button, closes it without a tween through
 * GameManager.
 */
using UnityEngine;

public class PanelCredit : PopupBase {
	[SerializeField] private UIButton btnClose;
	

	// Public Methods.
	public override void Init(Qualetro.PopupType _popupType) {
		base.Init(_popupType);

		EventDelegate.Set(btnClose.onClick, OnClick_Close);
	}



	// Private Methods.
	private void OnClick_Close() {
		GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.credit);
	}
}
