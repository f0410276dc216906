/*
 * Keeps a screen's content clear of the ad banner: the content moves up by the banner's height
 * while a banner may show, that is for a player without NoAds.
 */
using UnityEngine;

public class PanelBannerCheck : MonoBehaviour
{
	[SerializeField]
	private Transform content = null;
	[SerializeField]
	private float bannerHeight = 100f;

	public void SetPosition(bool _withBanner)
	{
		Transform target = (content == null) ? transform : content;
		target.localPosition = new Vector3(target.localPosition.x, _withBanner ? bannerHeight : 0f, target.localPosition.z);
	}

	public void UpdatePosition()
	{
		SetPosition(!UserStorage.NoAds);
	}
}
