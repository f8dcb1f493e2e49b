using UnityEngine;

/// <summary>
/// Base of the game's managers. Instance returns the live component of type T (cached, found again
/// once it is destroyed), or makes a GameObject named after T with it, so its Awake runs.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return _instance;
		}
	}
}
