/*
 * Gives each component type T one instance: the getter finds one in the scene or creates a new
 * GameObject. Awake makes the awakening object the instance.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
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

	private void Awake()
	{
		instance = (T)this;
		OnAwake();
	}

	/// <summary>
	/// Subclasses put their Awake work here, because Awake itself is private.
	/// </summary>
	protected virtual void OnAwake()
	{
	}
}
