/*
 * Shows the current player's texture in a UI texture and refreshes it on every ChangePlayer game
 * event once Init has subscribed.
 */
using UnityEngine;
using Qualetro.EventBusSystem;

public class CurPlayer : MonoBehaviour
{
	[SerializeField]
	private UITexture texture;

	public void Init(){
		EventBus.Subscribe<Qualetro.GameEventType> (OnGameEvent);
	}

	public void Set()
	{
		texture.mainTexture = GameManager.instance.GetPlayerTexture (UserStorage.CurPlayer);
	}

	private void OnGameEvent(Qualetro.GameEventType _e)
	{
		switch (_e) {
		case Qualetro.GameEventType.ChangePlayer:
			{
				Set ();
			}
			break;
		}
	}

}
