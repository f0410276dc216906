/*
 * The store review prompt: ShowPrompt opens the game's page in the store so the player can rate
 * it.
 */
using UnityEngine;

public class RateControl : SingletonMB<RateControl>
{
	public void ShowPrompt(bool _force)
	{
		Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? Constants.REVIEW_URL_IOS : Constants.REVIEW_URL_AOS);
	}
}
