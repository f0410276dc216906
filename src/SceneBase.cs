/*
 * Base for the menu and game screens. Init subscribes to game events, hides the UI root and places
 * its banner check. Show and Hide switch this object and the UI root together, and Enter restores
 * the system sleep timeout. Banner-loaded and no-ads events move the banner layout again.
 */
using UnityEngine;
using Qualetro;

/// <summary>
/// ĹÂ¤ś ¸®˝şĆ® ĆŇŔ» łŞÇ¸ł»´Â ż­ľ÷ ŔÚ·áÇü
/// </summary>
public abstract class SceneBase : MonoBehaviour {
    [SerializeField] private GameObject uiRoot = null;

    private PanelBannerCheck bannerCheck = null;

    public virtual void Init() {
        EventBusSystem.EventBus.Subscribe<GameEventType>(OnGameEvent);
        
        uiRoot.SetActive(false);

        // uiRoot must carry a PanelBannerCheck, or the next line throws.
        bannerCheck = uiRoot.GetComponent<PanelBannerCheck>();
        bannerCheck.SetPosition(true);
    }

    public virtual void Show() {
        gameObject.SetActive(true);
        uiRoot.SetActive(true);
    }

    public virtual void Hide() {
        gameObject.SetActive(false);
        uiRoot.SetActive(false);
    }

    public virtual void Enter() {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    public virtual void Exit() { }

    private void OnGameEvent(GameEventType _e) {
        switch (_e) {
            case GameEventType.ChangeNoAds:
            case GameEventType.BannerLoaded:
                bannerCheck.UpdatePosition();
                break;
        }
    }
}
