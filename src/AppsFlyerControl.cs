/*
 * Starts AppsFlyer install attribution. Init sets the production dev key and app ID, then
 * initializes the SDK with that key and the name of the object that receives its callbacks.
 */
using UnityEngine;

public class AppsFlyerControl : SingletonMB<AppsFlyerControl>
{
    private readonly string DEV_KEY_TEST = "YOUR_APPSFLYER_TEST_DEV_KEY";
    private readonly string APP_ID_TEST = "YOUR_TEST_APP_ID";

    private readonly string DEV_KEY = "YOUR_APPSFLYER_DEV_KEY";
    private readonly string APP_ID = "YOUR_APP_ID";

    public void Init()
    {        
        AppsFlyer.setAppsFlyerKey(DEV_KEY);
        AppsFlyer.setAppID(APP_ID);
        AppsFlyer.init(DEV_KEY, "AppsFlyerTrackerCallbacks");
    }
}
