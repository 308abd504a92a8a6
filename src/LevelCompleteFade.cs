using UnityEngine;

public class LevelCompleteFade : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
				// A non-zero start is needed because the fade grows in proportion to alpha. Zero
				// would never rise.
				this.gameObject.GetComponent<UIPanel>().alpha = 0.078f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(gameObject.GetComponent<UIPanel>().alpha < 1)
		{
			// Grows by about e^(2.5t), so 0.078 reaches 1 in roughly ln(12.8)/2.5 ≈ 1 second.
			gameObject.GetComponent<UIPanel>().alpha += gameObject.GetComponent<UIPanel>().alpha* Time.deltaTime * 2.5f;
		}
	}
}
