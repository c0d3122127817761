using UnityEngine;

/// <summary>
/// One instance of a component for the whole game. Instance finds it in the scene, or creates an
/// object holding it; destroying it clears the instance. It stands in the global namespace so that
/// every file sees it.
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

	/// <summary>
	/// Tells whether the instance exists, without creating it.
	/// </summary>
	public static bool IsInstantiated()
	{
		return _instance != null || FindObjectOfType<T>() != null;
	}

	protected virtual void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}
}
