using UnityEngine;

/// <summary>
/// The main menu, shown again when a submenu closes, and the thanks after a purchase.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
	public GameObject mainMenu;

	public void StartMenu()
	{
		mainMenu.SetActive(true);
	}

	public void PurchaseProductResult(string package, bool result)
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.THANKYOU);
		GameObject evolveMenu = GameObject.FindGameObjectWithTag("EvolveMenu");
		if (evolveMenu != null)
		{
			evolveMenu.GetComponentInChildren<EvolveMenuListener>().UpdateCoins();
		}
	}
}
