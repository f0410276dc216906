/*
 * At Awake, if the screen's height-to-width ratio exceeds 16:9, the orthographic size becomes 2.5
 * times that ratio; for example, 1080x2400 gives 2.22, so the size is about 5.56.
 */
using UnityEngine;

[RequireComponent( typeof( Camera ) )]
public class CameraFieldOfViewModifier : MonoBehaviour 
{
	private void Awake()
	{
		float aspect = 1f * Screen.height / Screen.width;
		
		if( aspect >  16f / 9f )
		{
			GetComponent<Camera>().orthographicSize = 2.5f * aspect;
		
		}
	}
}
