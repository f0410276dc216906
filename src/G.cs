/*
 * Keeps a few process-wide flags and prepares rendering and fonts. InitUnitySetting does its setup
 * only once, guarded by isInited, and applies the mobile quality settings before the Android
 * screen-width step. SetupFonts loads two shared NGUI reference fonts from Resources and points
 * each at the font pair for the given language, so every label bound to those reference fonts
 * switches together.
 */
using UnityEngine;

public static class G
{
  public static bool isInited = false;
  public static bool isPaused = false;

  public static bool isIphoneX = false;

  public static bool isFirstLoaded = true;

  public static void InitUnitySetting()
  {
    if (isInited)
    {
      return;
    }

    // Set before the setup runs, so a call that throws partway is not retried by later calls.
    isInited = true;

    InitUnitySetting_Mobile();
    InitUnitySetting_Mobile_Android();
  }

  static void InitUnitySetting_Mobile()
  {
    // With no pixel lights, forward rendering draws every light per vertex. Enable leaves
    // anisotropic filtering to each texture's own setting instead of forcing it on.
    QualitySettings.pixelLightCount = 0;
    QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
    QualitySettings.antiAliasing = 0;

    QualitySettings.shadowCascades = 0;
    QualitySettings.shadowDistance = 15f;

    // Unity ignores targetFrameRate while vSyncCount is above 0, so vsync is switched off for the
    // 60 fps target to apply.
    QualitySettings.vSyncCount = 0;
    Application.targetFrameRate = 60;

    RenderSettings.fog = false;
  }

  static void InitUnitySetting_Mobile_iOS()
  {
    float height = (Screen.height * 1.0f);
    float width = (Screen.width * 1.0f);
    isIphoneX = (height / width) > 2.0f;
  }



  static void InitUnitySetting_Mobile_Android()
  {
    const int QUALITY_HIGH = 0;
    const int QUALITY_MEDIUM = 1080;
    const int QUALITY_LOW = 720;

    int quality_level = QUALITY_HIGH;

    if (Screen.width > QUALITY_MEDIUM)
    {
      quality_level = QUALITY_MEDIUM;
    }
    else if (Screen.width > QUALITY_LOW && Screen.width <= QUALITY_MEDIUM)
    {
      quality_level = QUALITY_LOW;
    }
  }

  public static void SetupFonts(string _language)
  {
    UIFont bmFontHeader = null;
    UIFont bmFontNormal = null;

    // Resources.Load returns null when no asset sits at the path, and GetComponent on that null
    // then throws, so every path used here must exist in a Resources folder.
    bmFontHeader = Resources.Load<GameObject>("Fonts/FontRef_Header").GetComponent<UIFont>();
    bmFontNormal = Resources.Load<GameObject>("Fonts/FontRef_Normal").GetComponent<UIFont>();

    Debug.Log(_language);

    // Matching is exact and case-sensitive: "ko" selects the Korean pair, but "KO" or "ko-KR"
    // falls through to the latin pair.
    if (_language == "ko")
    {
      bmFontHeader.replacement = Resources.Load<GameObject>("Fonts/Local/Font_Header_ko").GetComponent<UIFont>();
      bmFontNormal.replacement = Resources.Load<GameObject>("Fonts/Local/Font_Normal_ko").GetComponent<UIFont>();
    }
    else if (_language == "zh-cn" || _language == "zh-tw" || _language == "vi" || _language == "ru" || _language == "tr")
    {
      bmFontHeader.replacement = Resources.Load<GameObject>("Fonts/Local/Font_Header_no").GetComponent<UIFont>();
      bmFontNormal.replacement = Resources.Load<GameObject>("Fonts/Local/Font_Normal_no").GetComponent<UIFont>();
    }
    else if (_language == "ja")
    {
      bmFontHeader.replacement = Resources.Load<GameObject>("Fonts/Local/Font_Header_ja").GetComponent<UIFont>();
      bmFontNormal.replacement = Resources.Load<GameObject>("Fonts/Local/Font_Normal_ja").GetComponent<UIFont>();
    }
    // Thai
    else if (_language == "th")
    {
      bmFontHeader.replacement = Resources.Load<GameObject>("Fonts/Local/Font_Header_th").GetComponent<UIFont>();
      bmFontNormal.replacement = Resources.Load<GameObject>("Fonts/Local/Font_Normal_th").GetComponent<UIFont>();
    }
    else
    {
      bmFontHeader.replacement = Resources.Load<GameObject>("Fonts/Local/Font_Header_latin").GetComponent<UIFont>();
      bmFontNormal.replacement = Resources.Load<GameObject>("Fonts/Local/Font_Normal_latin").GetComponent<UIFont>();
    }
  }
}
