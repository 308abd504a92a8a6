/*
 * Shows a timed challenge offer and handles its three buttons by GameObject name. Accepting
 * shortens the level by the same 20 seconds quoted in the text. Every handled button closes the
 * Tutorial-tagged overlay and returns the game to play.
 */
using UnityEngine;

public class TotorialListener : MonoBehaviour
{
	public UILabel challengeText;

	void Start()
	{
		// Episode and level are 1-based, so they are shifted for the array. A level allowing 90
		// seconds shows "70".
		string str = (Constants.timePerLevel [UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1] - 20.0f).ToString();		
		challengeText.GetComponent<UILabel> ().text = "Complete this levele in "+ str + " seconds without any fault to earn bonus points.";
	}

	void Update()
	{

	}

	/// <summary>
	/// The same script sits on each button. Any name other than the three below does nothing, and
	/// ChallengeState ends up true only through AcceptBtn.
	/// </summary>
	void OnClick()
	{
		if(transform.name.Equals("CloseBtn"))
		{
			Destroy(GameObject.FindGameObjectWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			Constants.ChallengeState = false;
		}
		else if(transform.name.Equals("AcceptBtn"))
		{
			SingeltonBase<GameManager>.Instance.AddTime(-20f);
			Constants.ChallengeState = true;

			Destroy(GameObject.FindGameObjectWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);

		}
		else if(transform.name.Equals("RejectBtn"))
		{
			Debug.LogError("Challenge Rejected");
			Destroy(GameObject.FindGameObjectWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);			
			Constants.ChallengeState = false;
		}
	}


}
