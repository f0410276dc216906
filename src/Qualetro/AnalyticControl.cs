/*
 * Static facade for analytics: every public method passes its arguments unchanged to one
 * AnalyticsImpl held in a static field. The static constructor fills that field through
 * AnalyticsImpl.Make, which returns the base class with empty methods, so every tracking call
 * currently has no effect. Callers need no setup call, because the instance exists before the
 * first static member is used.
 */
using System.Collections.Generic;

namespace Qualetro
{
    public sealed class AnalyticControl
    {
        /// <summary>
        /// Created once by the static constructor and never replaced, so all callers share the same
        /// backend.
        /// </summary>
        static readonly AnalyticsImpl impl;

        static AnalyticControl()
        {
            impl = AnalyticsImpl.Make();
        }

        /// <summary>
        /// The optional description defaults to null and is passed through as given.
        /// </summary>
        public static void TrackClientError(string code, string where, string desc = null)
        {
            impl.TrackClientError(code, where, desc);
        }

        public static void TrackServerError(string code, string where, string desc = null)
        {
            impl.TrackServerError(code, where, desc);
        }

        public static void SetUserId(string uid)
        {
            impl.SetUserId(uid);
        }

        public static void TrackLogin(string uid, string platformType = null)
        {
            impl.TrackLogin(uid, platformType);
        }

        public static void TrackView(string view, string extra = null)
        {
            impl.TrackView(view, extra);
        }

        public static void TrackPromotionClickDownload(string appId)
        {
            impl.TrackPromotionClickDownload(appId);
        }

        public static void TrackPromotionInstalled(string appId)
        {
            impl.TrackPromotionInstalled(appId);
        }

        /// <summary>
        /// The amount defaults to 1 when the caller counts a single action.
        /// </summary>
        public static void TrackSocial(string action, int amount = 1)
        {
            impl.TrackSocial(action, amount);
        }

        public static void TrackWatchAds(string view, Dictionary<string, object> parameters = null)
        {
            impl.TrackWatchAds(view, parameters);
        }

        public static void TrackWatchAdsComplete(string view, Dictionary<string, object> parameters = null)
        {
            impl.TrackWatchAdsComplete(view, parameters);
        }

        /// <summary>
        /// Buy calls take an item name, a count defaulting to 1 and an optional location string.
        /// </summary>
        public static void TrackBuy(string item, int amount = 1, string where = null)
        {
            impl.TrackBuy(item, amount, where);
        }

        public static void TrackBuyComplete(string item, int amount = 1, string where = null)
        {
            impl.TrackBuyComplete(item, amount, where);
        }

        public static void TrackUse(string item, int amount = 1, string where = null)
        {
            impl.TrackUse(item, amount, where);
        }

        /// <summary>
        /// The price is a float, passed through together with the product id.
        /// </summary>
        public static void TrackPurchasing(string productId, float price, string desc = null)
        {
            impl.TrackPurchasing(productId, price, desc);
        }

        public static void TrackPurchaseComplete(string productId, float price, string desc = null)
        {
            impl.TrackPurchaseComplete(productId, price, desc);
        }

        public static void TrackTutorial(int tutorialId)
        {
            impl.TrackTutorial(tutorialId);
        }

        public static void TrackTutorialStart(int tutorialId)
        {
            impl.TrackTutorialStart(tutorialId);
        }

        public static void TrackTutorialEnd(int tutorialId)
        {
            impl.TrackTutorialEnd(tutorialId);
        }

        public static void TrackPlaying(int gameId)
        {
            impl.TrackPlaying(gameId);
        }

        public static void TrackPlayingStart(int gameId)
        {
            impl.TrackPlayingStart(gameId);
        }

        /// <summary>
        /// The end-of-play call also carries the score, whether the stage was cleared and optional
        /// extra parameters.
        /// </summary>
        public static void TrackPlayingEnd(int gameId, float score, bool clear, Dictionary<string, object> parameters = null)
        {
            impl.TrackPlayingEnd(gameId, score, clear, parameters);
        }

        public static void TrackCustomEvent(string eventName, Dictionary<string, object> parameters)
        {
            impl.TrackCustomEvent(eventName, parameters);
        }
    }
}
