/*
 * Startup screen that sets language and fonts, starts the analytics and ad SDK controls and Unity
 * settings, then loads the lobby. When UnityUtil.IsChina() is true, a health notice is shown first
 * for about 2.6 seconds.
 */
using UnityEngine;
using System.Collections;
using Qualetro;

public class SceneSplash : MonoBehaviour {
    [SerializeField] private UIWidget widMask01 = null;
    [SerializeField] private UIWidget widHealth = null;
    [SerializeField] private UIWidget widMask02 = null;
    [SerializeField] private UIWidget widMask03 = null;
    [SerializeField] private GameObject loading = null;
    [SerializeField] private UILocalize loadingText = null;

    void Start() {
        // Language is set before anything else so fonts match the saved language before any
        // localized text is shown.
        InitLanguage();
        InitLoading();
        InitFlurry();
        InitAppsFlyer();
        InitAD();

        G.InitUnitySetting();

        if (UnityUtil.IsChina()) {
            StartCoroutine("ShowSplashHealth");
        } else {
            StartCoroutine(ChangeToLobby_Coroutine());
        }
    }

    private IEnumerator ShowSplashHealth() {
        widMask01.gameObject.SetActive(false);
        widMask02.gameObject.SetActive(true);
        widHealth.gameObject.SetActive(true);

        // The notice stays 2.5 seconds, then mask 3 is shown for 0.1 seconds before loading
        // starts.
        yield return new WaitForSeconds(2.5f);
        widMask03.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(ChangeToLobby_Coroutine());
    }

    // ĽłÁ¤°Şżˇµµ ľđľ î ĽłÁ¤ŔĚ ŔÖŔ¸ąÇ·Î ŔúŔĺµČ °ŞŔ» ¸ŐŔú ĂĽĹ©ÇŘľßÇŃ´Ů.
    private void InitLanguage() {
        // Assigning the stored value to itself runs the property setter once with that value.
        UserStorage.Language = UserStorage.Language;
        G.SetupFonts(UserStorage.Language);
    }

    private void InitLoading() {
        loading.SetActive(false);
    }

    private void InitFlurry() {
        SingletonMB<FlurryControl>.instance.Init();
    }

    private void InitAppsFlyer() {
        SingletonMB<AppsFlyerControl>.instance.Init();
    }

    private void InitAD() {
        SingletonMB<HeyzapControl>.instance.Init();
    }

    private IEnumerator ChangeToLobby_Coroutine() {
        loadingText.value = Localization.Get(loadingText.key, true);
        loading.SetActive(true);
        // Waiting 0.1 seconds lets the loading indicator appear before the lobby scene change
        // starts.
        yield return new WaitForSeconds(0.1f);
        SceneChanger.ChangeToLobby();
    }
}
