using UnityEngine;
using System.Collections;

/// <summary>
/// Brings eaten animals back later, and sends a rat or a hare out of a dug burrow.
/// </summary>
public class SpawnManager : MonoBehaviour
{
	// Indexed by PreyBO.animalID: 0 Lion, 1 Lioness, 2 Bear, 3 Zebra, 4 Buffalo, 5 Fox, 6 Anaconda,
	// 7 Deer, 8 WildCat, 9 Wolf, 10 Hare, 11 Rat, 12 Rhino, 13 Elephant, 14 Stag, 15 Sheep, 16 Goat.
	public GameObject[] animalPrefabs;
	public float respawnDelay = 30f;

	private const int hareID = 10;
	private const int ratID = 11;

	public void saveAnimalTransform(PreyBO animal)
	{
		StartCoroutine(respawn(animal.animalID, animal.animalPosition, animal.animalRotation));
	}

	private IEnumerator respawn(int animalID, Vector3 position, Quaternion rotation)
	{
		yield return new WaitForSeconds(respawnDelay);
		Instantiate(animalPrefabs[animalID], position, rotation);
	}

	public void spawnHareOrRatonClosestBurrow(Transform burrow)
	{
		// Quest index 6 asks for a dug rat and index 11 for a dug hare.
		int animalID;
		if (ExperienceManager.currentQuest == 6)
		{
			animalID = ratID;
		}
		else if (ExperienceManager.currentQuest == 11)
		{
			animalID = hareID;
		}
		else
		{
			animalID = Random.Range(0, 2) == 0 ? ratID : hareID;
		}
		Instantiate(animalPrefabs[animalID], burrow.position, burrow.rotation);
	}
}
