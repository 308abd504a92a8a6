using UnityEngine;

public class DestroyPaticles : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	void DestroyEffect () {
		// Removal happens one second after this call, not at once.
		Invoke("desroy", 1f);
	}

    void desroy()
    {
		Destroy(gameObject);
    }
}
