using UnityEngine;

/// <summary>
/// Base of the game's managers. Instance is the active object of type T, found when none is held
/// and found again once the one held was destroyed by a scene load. Nothing is destroyed here, since
/// some subclasses have many instances.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T> ();
			}
			return instance;
		}
	}
}
