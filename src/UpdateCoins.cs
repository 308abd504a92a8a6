using UnityEngine;

public class UpdateCoins : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
