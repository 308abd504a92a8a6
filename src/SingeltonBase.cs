/*
 * Gives each subclass T one shared instance: Instance finds an existing T or creates one on a
 * hidden GameObject, and Awake keeps the first instance across scene loads and destroys later
 * duplicates.
 */
using UnityEngine;


public class SingeltonBase<T> : MonoBehaviour where T : UnityEngine.Component
{

	private static T _instance;

	public static T Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				if (_instance == null)
				{
					_instance = new GameObject {hideFlags = HideFlags.HideAndDontSave}.AddComponent(typeof (T)) as T;
				}
			}
			return _instance;
		}
	}

	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
		if(_instance == null)
		{
			_instance = this as T;
		}
		else if(_instance != this)
		{
			Destroy(gameObject);
		}
	}
}
