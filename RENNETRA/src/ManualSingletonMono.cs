using UnityEngine;

/// <summary>
/// Singleton placed in a scene by hand: the first one to wake becomes the instance and is kept
/// across scene loads; a later copy destroys itself.
/// </summary>
public class ManualSingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T instance { get; private set; }

	protected virtual void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this as T;
		DontDestroyOnLoad(gameObject);
	}
}
