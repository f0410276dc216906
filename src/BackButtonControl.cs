/*
 * Maps the device back key to a per-screen action. Awake builds a table of handlers keyed by
 * SceneType, Init selects the one for the current screen, and Update runs it whenever Escape is
 * pressed. Each handler performs its screen's own action only when the screen is not blocked and
 * no popup is open; otherwise it tries to close the top popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Qualetro;

public class BackButtonControl : MonoBehaviour
{
	/// <summary>
	/// Starts as an empty action, so Escape does nothing until Init picks a handler.
	/// </summary>
	System.Action backBtnHandler = () =>
	{
	};

	Dictionary<SceneType, System.Action> backBtnHandlers;

	public void Init(SceneType _sceneType)
	{
		// Requires Awake to have run, since the table is created there; a scene type without an
		// entry gets an empty action.
		if(backBtnHandlers.ContainsKey(_sceneType))
		{
			backBtnHandler = backBtnHandlers[_sceneType];
		}
		else
		{
			backBtnHandler = () =>
			{
			};
		}
	}

	void Awake()
	{
		InitBackBtnHandlers();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			backBtnHandler();
		}
	}
	
	private void InitBackBtnHandlers()
	{
		backBtnHandlers = new Dictionary<SceneType, System.Action>();

		backBtnHandlers.Add(SceneType.title, HandleBackBtn_Title);
		backBtnHandlers.Add(SceneType.SelectLevel, HandleBackBtn_SelectLevel);
		backBtnHandlers.Add(SceneType.SelectStage, HandleBackBtn_SelectStage);
		backBtnHandlers.Add(SceneType.Game, HandleBackBtn_Game);
		backBtnHandlers.Add(SceneType.Option, HandleBackBtn_Option);
	}

	private void HandleBackBtn_Title()
	{
		if (CanExit() == true)
		{
			GameManager.instance.OpenPopup(PopupType.exitGame);
			return;
		}
		else
		{
			CloseTopPopup();
		}
	}

	private void HandleBackBtn_SelectLevel()
	{
		if (CanExit() == true)
		{
            GameManager.instance.ChangeTo(SceneType.title);
			return;
		}
		else
		{
			CloseTopPopup();
		}
	}

	private void HandleBackBtn_SelectStage()
	{
		if (CanExit() == true)
		{
            GameManager.instance.ChangeTo(SceneType.SelectLevel);
			return;
		}
		else
		{
			CloseTopPopup();
		}
	}

	private void HandleBackBtn_Game()
	{
		if (CanExit() == true)
		{            
            // In the game screen the back key opens the pause panel instead of leaving the scene.
            GameManager.instance.OpenPausePanel();
			return;
		}
		else
		{
            CloseTopPopup();
		}
	}

	private void HandleBackBtn_Option()
	{
		if (CanExit() == true)
		{
            GameManager.instance.ChangeTo(SceneType.title);
			return;
		}
		else
		{
			CloseTopPopup();
		}
	}

	private void CloseTopPopup()
	{
		// While the screen is blocked the back key is ignored entirely.
		if (IsScreenBlocked() == true)
		{
			return;
		}

		PopupType popupType = GameManager.instance.GetTopPopupType();

		if (popupType != PopupType.none)
		{
			if (popupType == PopupType.clear)
			{
				var clear = GameManager.instance.GetOpeningPopup(popupType) as PanelClear;
				// The clear popup is not closed here; PanelClear handles the back key itself.
				clear.OnClickByAndroidBackButton();
			}
			else
			{
				bool _canClose = true;

				if (popupType == PopupType.attendance)
				{
					var attd = GameManager.instance.GetOpeningPopup(popupType) as PanelAttendance;
					_canClose = attd.CanClose();
				}
				else if (popupType == PopupType.hintStageReward)
				{					
					// The hint-stage reward popup can never be dismissed with the back key.
					_canClose = false;
				}

				if (_canClose == true)
				{
					GameManager.instance.ClosePopupWithoutTween(popupType);
				}
			}
		}
	}

	private bool CanExit()
	{
		if (IsScreenBlocked() == true)
		{
			return false;
		}

		return PopupType.none == GameManager.instance.GetTopPopupType();
	}

	private bool IsScreenBlocked()
	{
		return GameManager.instance.IsScreenBlocked();
	}
}
