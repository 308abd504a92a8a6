using UnityEngine;

/// <summary>
/// Opens the popup of each game state that has one, from Resources.
/// </summary>
public class SubMenuManager : SingeltonBase<SubMenuManager>
{
	// Shown behind a popup.
	public GameObject background;

	public void SwitchMenu(GameManager.GameState state)
	{
		string path = null;
		switch (state)
		{
		case GameManager.GameState.EVOLVEMENU:
			path = "SubMenus/EvolveMenu";
			break;
		case GameManager.GameState.FAMILYMENU:
			path = "SubMenus/FamilyMenu";
			break;
		case GameManager.GameState.THANKYOU:
			path = "SubMenus/LevelThankyou";
			break;
		case GameManager.GameState.REWARDMENU:
			path = "SubMenus/RewardMenu";
			break;
		}
		if (path != null)
		{
			Instantiate(Resources.Load(path));
		}
	}

	public void EnableBackground()
	{
		background.SetActive(true);
	}
}
