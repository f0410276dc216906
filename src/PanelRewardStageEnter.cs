/*
 * On each Open, plays the stage-enter hint animation and closes the popup from the animation's
 * completion callback, so it dismisses itself without input.
 */
using UnityEngine;

public class PanelRewardStageEnter : PopupBase
{
    [SerializeField]
    private HintStageEnterAct hintStageEnterAct = null;

    public override void Init(Qualetro.PopupType _popupType)
    {
        base.Init(_popupType);
    }

    //-- PopupPanel Life cycle
    public override void Open(System.Action _onFinishOpening, System.Action _onClose)
    {
        base.Open(_onFinishOpening, _onClose);

        hintStageEnterAct.Play(() =>
        {
            GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.rewardStageEnter);
        });
    }
}
