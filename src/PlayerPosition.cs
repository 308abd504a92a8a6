/*
 * Moves the player to a fixed spawn point and spawns support dogs at two child markers. Start
 * derives each support flag from its family counter, moves the player, then spawns. This order
 * means spawning reads fresh flags and finds the markers already at the new spot.
 */
using UnityEngine;

public class PlayerPosition : MonoBehaviour {
	private Transform playerTransform;

	private GameObject supportBody1;
	private GameObject supportBody2;
	// Use this for initialization
	void Start () {
		supportBody1 = transform.FindChild ("SupportPosition1").gameObject;
		supportBody2 = transform.FindChild ("SupportPosition2").gameObject;

		playerTransform = this.transform;
		setSupportAnimalStatus();
		setPlayerPosition();
		setSupportPosition();
	}

	void setPlayerPosition()
	{
		gameObject.transform.position = new Vector3(180.2753f, -0.02388844f,-25.36519f);
		// Rotate adds 160 degrees about Y to the current rotation rather than setting it.
		gameObject.transform.Rotate(0,160,0);
	}
	void setSupportPosition()
	{
		if (UserPrefs.supportAnimal1) {
			Instantiate(Resources.Load("SupportAnimal/SupportDog1"), supportBody1.transform.position, supportBody1.transform.rotation);
		}
		if (UserPrefs.supportAnimal2) {
			Instantiate(Resources.Load("SupportAnimal/SupportDog2"), supportBody2.transform.position, supportBody2.transform.rotation);
		}
	}

	void setSupportAnimalStatus()
	{
		if (UserPrefs.Family1Counter != 0) {
			UserPrefs.supportAnimal1 = true;
		} else {
			UserPrefs.supportAnimal1 = false;
		}
		if (UserPrefs.Family2Counter != 0) {
			UserPrefs.supportAnimal2 = true;
		} else {
			UserPrefs.supportAnimal2 = false;
		}
	}
}
