/*
 * Base analytics backend: it defines shared event-name strings and one virtual method per tracking
 * call, each with an empty body. Make is the factory AnalyticControl uses, and it always returns
 * this base type, so with the instance it builds every call is a no-op. A subclass overrides only
 * the calls it reports.
 */
using System.Collections.Generic;

namespace Qualetro
{
    public class AnalyticsImpl
    {
        /// <summary>
        /// The event names are static readonly fields rather than const, so their values are read
        /// at run time instead of being compiled into the code that uses them.
        /// </summary>
        public static readonly string EVENT_ERROR_CLIENT            = "ERROR_CLIENT";
        public static readonly string EVENT_ERROR_SEREVR            = "ERROR_SEREVR";
        public static readonly string EVENT_LOGIN                   = "LOGIN";
        public static readonly string EVENT_PAGE_VIEW               = "PAGE_VIEW";

        public static readonly string EVENT_PROMOTION_CLICK         = "PROMOTION_CLICK";
        public static readonly string EVENT_PROMOTION_INSTALLED     = "PROMOTION_INSTALLED";

        public static readonly string EVENT_SOCIAL                  = "SOCIAL";

        public static readonly string EVENT_WATCH                   = "WATCH";
        public static readonly string EVENT_WATCH_COMPLETE          = "WATCH_COMPLETE";

        public static readonly string EVENT_BUY                     = "BUY";
        public static readonly string EVENT_BUY_COMPLETE            = "BUY_COMPLETE";
        public static readonly string EVENT_USE                     = "USE";
        public static readonly string EVENT_PURCHASING              = "PURCHASING";

        public static readonly string EVENT_TUTORIAL_COMPLETE       = "TUTORIAL_COMPLETE";        

        public static readonly string EVENT_GAME_PLAYING            = "GAME_PLAYING";
        public static readonly string EVENT_GAME_CLEAR              = "GAME_CLEAR";

        /// <summary>
        /// Always builds a plain AnalyticsImpl whose calls all do nothing; AnalyticControl calls
        /// this once from its static constructor.
        /// </summary>
        public static AnalyticsImpl Make()
        {            
            return new AnalyticsImpl();
        }

        /// <summary>
        /// Every method is virtual with an empty body, so a subclass may override any subset and
        /// the rest stay silent.
        /// </summary>
        public virtual void TrackClientError(string code, string where, string desc = null)                        {}
        public virtual void TrackServerError(string code, string where, string desc = null)                     {}
               
        public virtual void SetUserId(string uid)                                                               {}

        /// <summary>
        /// AnalyticControl passes every argument explicitly, so these defaults only matter for
        /// direct callers.
        /// </summary>
        public virtual void TrackLogin(string uid, string platformType = null)                                  {}        

        public virtual void TrackView(string view, string extra = null)                                         {}

        public virtual void TrackPromotionClickDownload(string appId)                                           {}
        public virtual void TrackPromotionInstalled(string appId)                                               {}

        public virtual void TrackSocial(string action, int amount = 1)                                          {}

        /// <summary>
        /// Parameter dictionaries map string keys to object values, unlike the string-to-string
        /// dictionaries FlurryControl logs.
        /// </summary>
        public virtual void TrackWatchAds(string view, Dictionary<string,object> parameters = null)             {}
        public virtual void TrackWatchAdsComplete(string view, Dictionary<string,object> parameters = null)     {}

        public virtual void TrackBuy(string item, int amount = 1, string where = null)                          {}
        public virtual void TrackBuyComplete(string item, int amount = 1, string where = null)                  {}
        public virtual void TrackUse(string item, int amount = 1, string where = null)                          {}
        public virtual void TrackPurchasing(string productId, float price, string desc = null)                  {}
        public virtual void TrackPurchaseComplete(string productId, float price, string desc = null)            {}

        /// <summary>
        /// Tutorial and play tracking each have a plain, a start and an end variant, keyed by an
        /// int id.
        /// </summary>
        public virtual void TrackTutorial(int tutorialId)                                                       {}
        public virtual void TrackTutorialStart(int tutorialId)                                                  {}
        public virtual void TrackTutorialEnd(int tutorialId)                                                    {}

        public virtual void TrackPlaying(int gameId)                                                            {}
        public virtual void TrackPlayingStart(int gameId)                                                       {}
        /// <summary>
        /// The end-of-play variant is the only one that takes a score and a clear flag.
        /// </summary>
        public virtual void TrackPlayingEnd(int gameId, float score, bool clear, Dictionary<string,object> parameters = null) {}

        /// <summary>
        /// Custom events take a name and a parameter dictionary with no default, so callers must
        /// always pass one.
        /// </summary>
        public virtual void TrackCustomEvent(string eventName, Dictionary<string,object> parameters)            {}
    }
}
