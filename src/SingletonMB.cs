/*
 * One shared MonoBehaviour of type T. instance is the object the scene holds, or a new one made
 * on its own GameObject the first time it is asked for.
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
			}
			return _instance;
		}
	}
}
