using UnityEngine;

/// <summary>
/// A per-scene helper: Instance finds the one in the scene, else creates a GameObject named after T
/// with the component. It goes with its scene, and the next Instance finds or makes a new one.
/// </summary>
public class SingletonForScripts<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
