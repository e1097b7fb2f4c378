using UnityEngine;

/// <summary>
/// Scene singleton: the instance is the one found in the loaded scenes, or, when none is there, a
/// new object that survives scene loads.
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));
				if (_instance == null)
				{
					GameObject container = new GameObject("@" + typeof(T).Name);
					DontDestroyOnLoad(container);
					_instance = container.AddComponent<T>();
				}
			}
			return _instance;
		}
	}
}
