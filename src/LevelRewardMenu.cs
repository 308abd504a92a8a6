/*
 * Clicking the object named btnOk destroys the object tagged RewardMenu, then quits the
 * application.
 */
using UnityEngine;

public class LevelRewardMenu : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnClick()
	{
		Debug.Log(this);
		if (gameObject.name.Equals("btnOk"))
		{
			Destroy(GameObject.FindGameObjectWithTag("RewardMenu"));
            Application.Quit();
        }
	}
}
