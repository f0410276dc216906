/*
 * One shared MonoBehaviour of type T. instance is the object the scene holds, or a new one made
 * on its own GameObject the first time it is asked for, kept across scene loads: the splash
 * starts the SDK singletons that the lobby goes on using.
 */
using UnityEngine;

public class SingletonMB<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance = null;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
			}
			if (_instance == null)
			{
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
}
