/*
 * Options screen: Init wires the buttons and sound toggles, and the toggle callbacks write
 * straight to UserStorage. Enter reloads the toggles from UserStorage and shows the social button
 * that matches the login state before announcing the scene change. Other buttons go back to the
 * title, open the language or credit popups, show the rating prompt, or open an external page.
 */
using UnityEngine;
using Qualetro;

public class SceneOption : SceneBase {
    [SerializeField] private UIButton btnPrev = null;
    [SerializeField] private UIButton btnReview = null;
    [SerializeField] private UIButton btnRestore = null;
    [SerializeField] private UIButton btnLanguage = null;
    [SerializeField] private UIButton btnCredit = null;
    [SerializeField] private UIButton btnGood = null;
    [SerializeField] private UIButton btnSocialLogin = null;
    [SerializeField] private UIButton btnSocialLogout = null;

    [Space(10)]
    [SerializeField] private CustomToggle toggleBgm;
    [SerializeField] private CustomToggle toggleSfx;
    [SerializeField] private CustomToggle toggleAllStageOpen;

    [Space(10)]
    [SerializeField] private UIButton btnBannerTest = null;

    public override void Init() {
        base.Init();

        EventDelegate.Set(btnPrev.onClick, OnClick_Prev);
        EventDelegate.Set(btnReview.onClick, OnClick_Review);
        EventDelegate.Set(btnLanguage.onClick, OnClick_Language);
        EventDelegate.Set(btnCredit.onClick, OnClick_Credit);
        EventDelegate.Set(btnGood.onClick, OnClick_Good);

        // The banner test button and the all-stage-open toggle are hidden from the start, though
        // Enter still sets the toggle's value.
        btnBannerTest.gameObject.SetActive(false);
        toggleAllStageOpen.gameObject.SetActive(false);

        toggleBgm.onClick = OnClick_Bgm;
        toggleSfx.onClick = OnClick_Sfx;

        InitRestoreButton();
        InitSocialButton();
    }

    public override void Enter() {
        base.Enter();

        // Reloaded on every entry, so the toggles show the saved values rather than whatever state
        // they were left in.
        toggleBgm.On = UserStorage.Bgm;
        toggleSfx.On = UserStorage.SFX;
        toggleAllStageOpen.On = UserStorage.AllStageOpen;

        SetSocialButton();

        EventBusSystem.EventBus.Dispatch(GameEventType.ChangeScene, SceneType.Option);
    }

    private void InitRestoreButton() {
        btnRestore.gameObject.SetActive(false);
    }
    
    private void InitSocialButton() {
        EventDelegate.Set(btnSocialLogin.onClick, OnClick_SocialLogin);
        EventDelegate.Set(btnSocialLogout.onClick, OnClick_SocialLogout);
    }

    private void SetSocialButton() {
        SetSocialButton(GameManager.instance.IsSocialLoggedIn());
    }

    /// <summary>
    /// Exactly one of the two social buttons ends up visible: logout when logged in, login
    /// otherwise.
    /// </summary>
    private void SetSocialButton(bool _isLoggedIn) {
        HideAllSocialButton();
        if (_isLoggedIn) btnSocialLogout.gameObject.SetActive(true);
        else btnSocialLogin.gameObject.SetActive(true);
    }

    private void HideAllSocialButton() {
        btnSocialLogin.gameObject.SetActive(false);
        btnSocialLogout.gameObject.SetActive(false);
    }

    private void OnClick_Prev() {
        GameManager.instance.ChangeTo(SceneType.title);
    }

    private void OnClick_Review() {
        SingletonMB<RateControl>.instance.ShowPrompt(true);
    }

    private void OnClick_Restore() {
        GameManager.instance.RestorePurchases();
    }

    private void OnClick_Language() {
        GameManager.instance.OpenPopup(PopupType.language);
    }

    private void OnClick_Credit() {
        GameManager.instance.OpenPopup(PopupType.credit);
    }

    private void OnClick_Good() {
		string goodUri = string.Empty;

		// Only the Android URL is used, whatever the platform.
		goodUri = Constants.GOOD_URL_ANDROID;
		
        Application.OpenURL(goodUri);
	}

    /// <summary>
    /// Toggle callbacks persist the new value at once; this screen has no separate save step.
    /// </summary>
    private void OnClick_Bgm(bool _on) {
        UserStorage.Bgm = _on;
    }

    private void OnClick_Sfx(bool _on) {
        UserStorage.SFX = _on;
    }

    private void OnClick_AllStageOpen(bool _on) {
        UserStorage.AllStageOpen = _on;
    }

    private void OnClick_BannerTest() {
        Heyzap.HeyzapAds.ShowMediationTestSuite();
    }

    private void OnClick_SocialLogin() {
        // The buttons swap only when the login callback reports success; on failure the login
        // button stays.
        GameManager.instance.LoginSocial((_success) => {
            if (_success) SetSocialButton(_success);
        });
    }

    private void OnClick_SocialLogout() {
        // The buttons switch right away, without waiting for any result from LogoutSocial.
        GameManager.instance.LogoutSocial();
        SetSocialButton(false);
    }
}
