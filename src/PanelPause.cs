/*
 * Pause menu. Open syncs the music and sound toggles with stored settings and announces the pause
 * on the event bus, and the toggles write straight back to storage. Stages and Replay close the
 * popup before running the callbacks given by Set.
 */
using UnityEngine;
using Qualetro.EventBusSystem;

public class PanelPause : PopupBase
{
    //-- Editor Property
    [SerializeField]
    private UIButton btnStages = null;
    [SerializeField]
    private UIButton btnReplay = null;
    [SerializeField]
    private UIButton btnResume = null;
    [SerializeField]
    private CustomToggle toggleBgm = null;
    [SerializeField]
    private CustomToggle toggleSfx = null;

    /// <summary>
    /// These default to no-op actions so the buttons work before Set is called; a Set stays in
    /// effect for later openings.
    /// </summary>
    private System.Action onClickStages = ()=> { };
    private System.Action onClickReplay = ()=> { };

    //-- PopupPanel Life cycle
    public override void Init(Qualetro.PopupType _popupType)
    {
        base.Init(_popupType);

        EventDelegate.Set(btnStages.onClick, OnClick_Stages);
        EventDelegate.Set(btnReplay.onClick, OnClick_Replay);
        EventDelegate.Set(btnResume.onClick, OnClick_Resume);

        toggleBgm.onClick = OnClick_Bgm;
        toggleSfx.onClick = OnClick_Sfx;
    }
    
    public override void Open(System.Action _onFinishOpening, System.Action _onClose)
    {
        base.Open(_onFinishOpening, _onClose);

        // Read on each opening, not in Init, so the toggles show the stored values at that moment.
        toggleBgm.On = UserStorage.Bgm;
        toggleSfx.On = UserStorage.SFX;

        EventBus.Dispatch(Qualetro.GameEventType.OpenPause);
    }


    public void Set(System.Action _onClickStages, System.Action _onClickReplay)
    {
        onClickStages = _onClickStages;
        onClickReplay = _onClickReplay;
    }

    //-- Button ButtonAction
    private void OnClick_Stages()
    {
        // Closing happens first, then the caller's action, then the event dispatch.
        GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.pause);
        onClickStages();
        EventBus.Dispatch(Qualetro.GameEventType.GotoStageSelectFromPause);
    }

    private void OnClick_Replay()
    {
        GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.pause);
        onClickReplay();
    }

    private void OnClick_Resume()
    {
        GameManager.instance.ClosePopupWithoutTween(Qualetro.PopupType.pause);
    }

    private void OnClick_Bgm(bool _on)
    {
        UserStorage.Bgm = _on;
    }

    private void OnClick_Sfx(bool _on)
    {
        UserStorage.SFX = _on;
    }
}
