/*
 * Sets a label to a coin amount picked by Constants.currentPackageCoins, then on clicking btnOk
 * destroys the object tagged LevelThankyou and unloads unused assets.
 */
using UnityEngine;

public class LevelThankyouListener : MonoBehaviour
{
	public UILabel CoinsReward;

	private void Start()
	{
		if (gameObject.name.Equals("btnOk"))
		{
			// Values outside 1 to 5 leave the label's text unchanged.
			switch(Constants.currentPackageCoins)
			{
				case 1:
					CoinsReward.text = "2500 Coins";
					break;
				
				case 2:
					CoinsReward.text = "8000 Coins";
					break;
				
				case 3:
					CoinsReward.text = "11000 Coins";
					break;
				
				case 4:
					CoinsReward.text = "23500 Coins";
					break;
				
				case 5:
					CoinsReward.text = "40000 Coins";
					break;
			}
		}
		if (gameObject.name.Equals("btnOk"))
		{
			SingeltonBase<SubMenuManager>.Instance.EnableBackground();
		}
	}

	private void Update()
	{
	}

	private void OnClick()
	{
		if (name.Equals("btnOk"))
		{
			Destroy(GameObject.FindGameObjectWithTag("LevelThankyou"));
			Resources.UnloadUnusedAssets();
		}
	}
}
