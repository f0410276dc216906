using System;
using System.Collections.Generic;
using Analytics;
using Qualetro;
using Qualetro.EventBusSystem;
using UnityEngine;

public class FlurryControl : SingletonMB<FlurryControl>
{
	private int playCount;

	public void Init()
	{
		EventBus.Subscribe<GameEventType>(OnGameEvent_NoParam);
		
		EventBus.Subscribe<GameEventType>(OnGameEvent);

		Flurry.Instance.SetLogLevel(LogLevel.All);

		#if UNITY_ANDROID
		Flurry.Instance.StartSession("YOUR_FLURRY_ANDROID_API_KEY", "YOUR_FLURRY_IOS_API_KEY");
		#elif UNITY_IOS
		Flurry.Instance.StartSession("YOUR_FLURRY_ANDROID_API_KEY_ALT", "YOUR_FLURRY_IOS_API_KEY");
		#endif
	}

    #region HANDLE LOG EVENT
    #region BASE

    private void LogEvent(string _name)
    {
        Flurry.Instance.LogEvent(_name);
    }

    private void LogEvent(string _name, Dictionary<string, string> _param)
    {
        Flurry.Instance.LogEvent(_name, _param);        
    }
    #endregion

    private void HandleEvent_PlayGame()
    {
        this.playCount++;

        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("level", GlobalData.CurLevel.ToString());
        dic.Add("stage", GlobalData.CurStageID.ToString());

        Debug.Log(string.Format("****PLAY_GAME - level: {0}, stage: {1}*****", dic["level"], dic["stage"]));
        LogEvent("PLAY_GAME", dic);

        if(GetBasePlayCount() <= this.playCount)
        {
            Debug.Log(string.Format("****START_STAGE - level: {0}, stage: {1}*****", dic["level"], dic["stage"]));

            LogEvent("START_STAGE", dic);

            playCount = 0;
        }
    }

    private int GetBasePlayCount()
    {
        if(GlobalData.CurLevel == Level.beginner && 1 <= GlobalData.CurStageID && GlobalData.CurStageID <= 5)
        {
            return 1;
        }
        else
        {
            return 5;
        }
    }
    #endregion

    #region EVENT HANDLE
    private void OnGameEvent_NoParam(GameEventType _e)
    {
        if(_e == GameEventType.CreatePuzzle)
        {
            HandleEvent_PlayGame();
        }
        else if(_e == GameEventType.OpenShop)
        {
            Debug.Log("****OPEN_SHOP*****");
            LogEvent("OPEN_SHOP");
        }
        else if(_e == GameEventType.OpenPause)
        {
            Debug.Log("****CLICK_PAUSE*****");
            LogEvent("CLICK_PAUSE");
        }
    }

    private void OnGameEvent(GameEventType _e, object _param)
    {
        if (_e == GameEventType.ClickProduct)
        {            
            Dictionary<string, string> param = (Dictionary<string, string>)_param;

            Debug.Log(string.Format("****CLICK_BUY - name: {0}, price: {1}*****", param["name"], param["price"]));

            LogEvent("CLICK_BUY", param);
        }
        else if(_e == GameEventType.ChangeScene)
        {
            if((SceneType)_param == SceneType.Option)
            {
                Debug.Log("****OPEN_SETTING*****");                

                LogEvent("OPEN_SETTING");
            }            
        }
        else if(_e == GameEventType.ClickIngameButton)
        {
            string param = (string)_param;

            string eventName = "CLICK_BUTTONS";
            Dictionary<string, string> _dic = new Dictionary<string, string>();
            _dic.Add("name", param);
            
            LogEvent(eventName, _dic);
        }
    }
    #endregion
}
