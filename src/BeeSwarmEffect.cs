/*
 * Shows the bee particles only while the tagged player is within 15 units, and spins this object
 * while they emit. The check runs each physics step.
 */
using UnityEngine;

public class BeeSwarmEffect : MonoBehaviour {

	GameObject player;
	Transform bees;
	ParticleSystem particleHoneyBee;

	float rotateSpeed;
	float distanceFromPlayer;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag ("Player");
		particleHoneyBee = gameObject.GetComponent<ParticleSystem>();
		bees = transform;
		rotateSpeed = 30;
		distanceFromPlayer = 15f;
	}
	
	void FixedUpdate () {
		if (Vector3.Distance (bees.position, player.transform.position) < distanceFromPlayer) {
			particleHoneyBee.enableEmission = true;
			// Turns 30 degrees per second about both the X and Y axes.
			bees.Rotate (Time.deltaTime * rotateSpeed, Time.deltaTime * rotateSpeed, 0f);
		} else {
			particleHoneyBee.enableEmission = false;
		}
	}
}
