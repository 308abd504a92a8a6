using UnityEngine;
using Xunit;

/// <summary>A meat snatcher bites only a live player; the thank-you popup names package 3's coins.</summary>
public class RegressionTests
{
	[Fact]
	public void MeatSnatcherBite_HurtsALivePlayer()
	{
		Game.Start();
		GameObject carrion = (GameObject)Object.Instantiate(Resources.Load("Quests/MeatSnatchLion"), Game.Player.transform.position + new Vector3(-1, 0, 0), Quaternion.identity);
		Host.Play(3);
		Assert.True(Game.Bar("HealthBar") < 1f);
		Assert.False(Game.Get<PlayerController>("Player").getDeathStatus());
	}

	[Fact]
	public void ThankYouForPackage3_Reads11000Coins()
	{
		Game.Start();
		// A paid answer, which only a test may give.
		SingeltonBase<GameManager>.Instance.PurchaseProductResult("com.brilaro.wilddog.coins11000", true);
		Host.Step();
		Assert.Equal("11000 Coins", Game.Get<UILabel>("CoinsReward").text);
		Assert.Equal(11000, UserPrefs.totalCoins);
	}
}
