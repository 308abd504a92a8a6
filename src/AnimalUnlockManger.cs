using UnityEngine;

/// <summary>
/// Brings the animals that levels unlock into the world, and keeps them there after a restart.
/// </summary>
public class AnimalUnlockManger : MonoBehaviour
{
	public GameObject lion;
	public GameObject snake;
	public GameObject elephant;
	public GameObject rhino;

	void Start()
	{
		if (UserPrefs.isLionUnlock)
		{
			ActivateLion();
		}
		if (UserPrefs.isSnakeUnlock)
		{
			ActivateSnake();
		}
		if (UserPrefs.isElephantUnlock)
		{
			ActivateElephant();
		}
		if (UserPrefs.isRhinoUnlock)
		{
			ActivateRhino();
		}
	}

	public void ActivateLion()
	{
		lion.SetActive(true);
	}

	public void ActivateSnake()
	{
		snake.SetActive(true);
	}

	public void ActivateElephant()
	{
		elephant.SetActive(true);
	}

	public void ActivateRhino()
	{
		rhino.SetActive(true);
	}
}
