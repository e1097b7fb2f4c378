using UnityEngine;

/// <summary>
/// A component built of named children: Init runs on Awake and looks its parts up with FindChild.
/// </summary>
public class ComplexMonobehaviour : MonoBehaviour
{
	void Awake()
	{
		Init();
	}

	public virtual void Init()
	{
	}

	/// <summary>
	/// The descendant with this name, searched depth first, inactive ones included.
	/// </summary>
	public GameObject FindChild(string name)
	{
		Transform child = FindDescendant(transform, name);
		if (child == null)
		{
			// Not among the descendants: a direct child of that name.
			child = transform.Find(name);
		}
		return child == null ? null : child.gameObject;
	}

	public T FindChild<T>(string name) where T : Component
	{
		GameObject child = FindChild(name);
		return child == null ? null : child.GetComponent<T>();
	}

	private static Transform FindDescendant(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
			{
				return child;
			}
			Transform found = FindDescendant(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
