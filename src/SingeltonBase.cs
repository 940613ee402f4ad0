using UnityEngine;

/// <summary>
/// A manager that lives for the whole game: Instance finds the one in the scene, else creates a
/// GameObject named after T with the component. It survives scene loads, and a copy that a later
/// scene brings along removes itself, so the first one stays the only one.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance compares equal to null, so it is found or made again.
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				Keep(instance);
			}
			return instance;
		}
	}

	protected virtual void OnEnable()
	{
		if (instance == null)
		{
			instance = this as T;
			Keep(instance);
		}
		else if (instance != this)
		{
			// A second copy, e.g. from reloading the scene that placed the first.
			enabled = false;
			Destroy(this);
		}
	}

	static void Keep(T manager)
	{
		// Only root objects can be kept across loads.
		if (manager.transform.parent == null)
		{
			DontDestroyOnLoad(manager.gameObject);
		}
	}
}
