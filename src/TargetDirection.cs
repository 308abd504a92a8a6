using UnityEngine;

public class TargetDirection : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 player = GameObject.FindGameObjectWithTag("Player").transform.position;
		Vector3 target = GameObject.FindGameObjectWithTag("eat").transform.position;

		Vector3 direction = target - player;
		float distance = direction.magnitude;
		// Dividing by the magnitude gives a unit vector, e.g. (3,0,4) becomes (0.6,0,0.8).
		Vector3 angle = direction / distance;

		Debug.LogError("The angle between lion and deer = " + angle);
	}
}
