/*
 * Destroys this object one second after DestroyEffect is called.
 */
using UnityEngine;

public class DestroyPaticles : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	void DestroyEffect () {
		Invoke("destroy", 1f);
	}

    void destroy()
    {
		Destroy(gameObject);
    }
}
