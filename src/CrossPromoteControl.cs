/*
 * Shows interstitials and icon-and-title ads through the serialized plugin, but only once each
 * one's public static load flag is true. A call made too early starts a coroutine that checks the
 * flag every frame. That coroutine replaces any earlier one of the same kind and calls the show
 * method again once the flag is set. Nothing in this class sets the flags. Video requests wait the
 * same way but end in a log line.
 */
using UnityEngine;

public class CrossPromoteControl : MonoBehaviour
{
    #region Field

    [SerializeField]
    private ZplayPromoSdkPlugin promoAndroid;

    /// <summary>
    /// Shared by all instances. A show request for a kind waits until its flag is true.
    /// </summary>
    public static bool loadInterstitial = false;
    public static bool loadIconAndTitle = false;
    public static bool loadVideo = false;

    /// <summary>
    /// Static, so the guard in Init holds across instances. Init sets nothing else.
    /// </summary>
    private static bool init = false;

    private Coroutine loadInterstitialChecker = null;
    private Coroutine loadIconAndTitleChecker = null;
    private Coroutine loadVideoChecker = null;

    #endregion

    #region Method

    public void Init()
    {
        if (init)
            return;

        init = true;
    }

    public void ShowInterstitial()
    {
        if (!loadInterstitial)
        {
            // Stopping the earlier poller keeps at most one waiting coroutine, so repeated early
            // calls still show the ad once.
            if (loadInterstitialChecker != null)
            {
                StopCoroutine(loadInterstitialChecker);
            }

            loadInterstitialChecker = StartCoroutine(CheckLoadInterstitial());

            return;
        }

        promoAndroid.ShowInterstitial();
    }

    public void ShowIconAndTitle()
    {
        if (!loadIconAndTitle)
        {
            if (loadIconAndTitleChecker != null)
            {
                StopCoroutine(loadIconAndTitleChecker);
            }

            loadIconAndTitleChecker = StartCoroutine(CheckLoadIconAndTitle());

            return;
        }

        promoAndroid.ShowIconTitle();
    }

    public void HideIconAndTitle()
    {
        promoAndroid.RemoveIconTitle();
    }

    public void ShowVideo()
    {
        Debug.Log(string.Format("[ZQ] Cross Promote - load video: {0}", loadVideo));

        if (!loadVideo)
        {
            if (loadVideoChecker != null)
            {
                StopCoroutine(loadVideoChecker);
            }

            loadVideoChecker = StartCoroutine(CheckLoadVideo());

            return;
        }
    }

    public void HideVideo()
    {
        Debug.Log("[zq] Cross Promote - HideVideo");
    }

    #endregion

    #region Coroutine

    /// <summary>
    /// Checks the flag once per frame. When it is true, this clears the handle and calls
    /// ShowInterstitial again, which now reaches the plugin instead of starting another poller.
    /// </summary>
    System.Collections.IEnumerator CheckLoadInterstitial()
    {
        while (true)
        {
            if (loadInterstitial)
                break;

            yield return null;
        }

        loadInterstitialChecker = null;
        ShowInterstitial();
    }

    System.Collections.IEnumerator CheckLoadIconAndTitle()
    {
        while (true)
        {
            if (loadIconAndTitle)
                break;

            yield return null;
        }

        loadIconAndTitleChecker = null;
        ShowIconAndTitle();
    }

    System.Collections.IEnumerator CheckLoadVideo()
    {
        while (true)
        {
            if (loadVideo)
                break;

            yield return null;
        }

        // Re-entering ShowVideo with the flag set only logs the flag's value.
        loadVideoChecker = null;
        ShowVideo();
    }

    #endregion
}
