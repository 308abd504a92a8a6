using System;
using UnityEngine;

public class EvolveMenuListener : MonoBehaviour
{
    public UILabel Coins;

    public UILabel healthLabel;

    public UILabel AttackLabel;

    public UILabel EnergyLabel;

    private GameObject upgradeEffect;

    private Vector3 upgradeEffectPosition;

    public EvolveMenuListener()
    {
    }

    private void OnClick()
    {
        if (base.name.Equals("btnBack"))
        {
            this.Close();
            return;
        }
        if (base.name.Equals("btnAttacKPurchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            if (UserPrefs.totalCoins >= Constants.AttackAddPrice + 50 * (UserPrefs.AttackBarCounter - 1) && UserPrefs.AttackBarCounter < 10)
            {
                this.upgradeEffectPosition = new Vector3(base.transform.position.x + 0.5f, base.transform.position.y + 0.012f, base.transform.position.z - 0.05f);
                UnityEngine.Object.Instantiate(this.upgradeEffect, this.upgradeEffectPosition, base.transform.rotation);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Attack");
                int currentPrice = Constants.AttackAddPrice;
                Constants.AttackAddPrice = currentPrice + 50 * (UserPrefs.AttackBarCounter - 1);
                UserPrefs.totalCoins -= Constants.AttackAddPrice;
                UserPrefs.AttackBarCounter++;
                UserPrefs.Save();
                string barName = string.Concat("Attackbar_", UserPrefs.AttackBarCounter.ToString());
                UnityEngine.GameObject bar = GameObject.Find(barName);
                bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                this.AttackLabel.GetComponent<UILabel>().text = (Constants.AttackAddPrice + 50 * (UserPrefs.AttackBarCounter - 1)).ToString();
                this.Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
            }
            else if (UserPrefs.totalCoins < Constants.AttackAddPrice)
            {
                if (Constants.AttackAddPrice - UserPrefs.totalCoins <= 2500)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins2500");
                }
                else if (Constants.AttackAddPrice - UserPrefs.totalCoins <= 8000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins8000");
                }
                else if (Constants.AttackAddPrice - UserPrefs.totalCoins <= 11000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins11000");
                }
                else if (Constants.AttackAddPrice - UserPrefs.totalCoins <= 23500)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins23500");
                }
                else if (Constants.AttackAddPrice - UserPrefs.totalCoins <= 40000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins40000");
                }
            }
            else if (UserPrefs.AttackBarCounter >= 10)
            {
                base.transform.FindChild("Background").gameObject.SetActive(false);
                base.collider.enabled = false;
                this.AttackLabel.gameObject.SetActive(false);
            }
            if (UserPrefs.AttackBarCounter >= 10)
            {
                base.transform.FindChild("Background").gameObject.SetActive(false);
                base.collider.enabled = false;
                this.AttackLabel.gameObject.SetActive(false);
            }
            return;
        }
        if (base.name.Equals("btnEnergyPurchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            if (UserPrefs.totalCoins >= Constants.EnergyAddPrice + 50 * (UserPrefs.EnergyBarCounter - 1) && UserPrefs.EnergyBarCounter < 10)
            {
                int currentPrice = Constants.EnergyAddPrice;
                Constants.EnergyAddPrice = currentPrice + 50 * (UserPrefs.EnergyBarCounter - 1);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Energy");
                this.upgradeEffectPosition = new Vector3(base.transform.position.x + 0.5f, base.transform.position.y - 0.002f, base.transform.position.z - 0.05f);
                UnityEngine.Object.Instantiate(this.upgradeEffect, this.upgradeEffectPosition, base.transform.rotation);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                UserPrefs.totalCoins -= Constants.EnergyAddPrice;
                UserPrefs.EnergyBarCounter++;
                UserPrefs.Save();
                string barName = string.Concat("Energybar_", UserPrefs.EnergyBarCounter.ToString());
                UnityEngine.GameObject bar = GameObject.Find(barName);
                bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                this.EnergyLabel.GetComponent<UILabel>().text = (Constants.EnergyAddPrice + 50 * (UserPrefs.EnergyBarCounter - 1)).ToString();
                this.Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
            }
            else if (UserPrefs.totalCoins < Constants.EnergyAddPrice)
            {
                if (Constants.EnergyAddPrice - UserPrefs.totalCoins <= 2500)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins2500");
                }
                else if (Constants.EnergyAddPrice - UserPrefs.totalCoins <= 8000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins8000");
                }
                else if (Constants.EnergyAddPrice - UserPrefs.totalCoins <= 11000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins11000");
                }
                else if (Constants.EnergyAddPrice - UserPrefs.totalCoins <= 23500)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins23500");
                }
                else if (Constants.EnergyAddPrice - UserPrefs.totalCoins <= 40000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins40000");
                }
            }
            else if (UserPrefs.EnergyBarCounter >= 10)
            {
                base.transform.FindChild("Background").gameObject.SetActive(false);
                base.collider.enabled = false;
                this.EnergyLabel.gameObject.SetActive(false);
            }
            if (UserPrefs.EnergyBarCounter >= 10)
            {
                base.transform.FindChild("Background").gameObject.SetActive(false);
                base.collider.enabled = false;
                this.EnergyLabel.gameObject.SetActive(false);
            }
        }
        else if (base.name.Equals("btnHealthPurchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            if (UserPrefs.totalCoins >= Constants.HealthAddPrice + 50 * (UserPrefs.HealthBarCounter - 1) && UserPrefs.HealthBarCounter < 10)
            {
                this.upgradeEffectPosition = new Vector3(base.transform.position.x + 0.5f, base.transform.position.y - 0.005f, base.transform.position.z - 0.05f);
                UnityEngine.Object.Instantiate(this.upgradeEffect, this.upgradeEffectPosition, base.transform.rotation);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                int currentPrice = Constants.HealthAddPrice;
                Constants.HealthAddPrice = currentPrice + 50 * (UserPrefs.HealthBarCounter - 1);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Health");
                this.healthLabel.GetComponent<UILabel>().text = (Constants.HealthAddPrice + 50 * (UserPrefs.HealthBarCounter - 1)).ToString();
                UserPrefs.totalCoins -= Constants.HealthAddPrice;
                UserPrefs.HealthBarCounter++;
                UserPrefs.Save();
                string barName = string.Concat("Healthbar_", UserPrefs.HealthBarCounter.ToString());
                UnityEngine.GameObject bar = GameObject.Find(barName);
                bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                this.healthLabel.GetComponent<UILabel>().text = (Constants.HealthAddPrice + 50 * (UserPrefs.HealthBarCounter - 1)).ToString();
                this.Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
            }
            else if (UserPrefs.totalCoins < Constants.HealthAddPrice)
            {
                if (Constants.HealthAddPrice - UserPrefs.totalCoins <= 2500)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins2500");
                }
                else if (Constants.HealthAddPrice - UserPrefs.totalCoins <= 8000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins8000");
                }
                else if (Constants.HealthAddPrice - UserPrefs.totalCoins <= 11000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins11000");
                }
                else if (Constants.HealthAddPrice - UserPrefs.totalCoins <= 23500)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins23500");
                }
                else if (Constants.HealthAddPrice - UserPrefs.totalCoins <= 40000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins40000");
                }
            }
            else if (UserPrefs.HealthBarCounter >= 10)
            {
                base.transform.FindChild("Background").gameObject.SetActive(false);
                base.collider.enabled = false;
                this.healthLabel.gameObject.SetActive(false);
            }
            if (UserPrefs.HealthBarCounter >= 10)
            {
                base.transform.FindChild("Background").gameObject.SetActive(false);
                base.collider.enabled = false;
                this.healthLabel.gameObject.SetActive(false);
            }
        }
    }

    public void Close()
    {
        if (GameObject.FindGameObjectWithTag("LevelThankyou") != null)
        {
            UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("LevelThankyou"));
        }
        UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("EvolveMenu"));
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        SingeltonBase<MenuManager>.Instance.StartMenu();
    }

    private void Start()
    {
        this.upgradeEffect = (GameObject)Resources.Load("Effects/UpgradeEffect");
        this.Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
        Constants.HealthAddPrice = 500;
        Constants.AttackAddPrice = 500;
        Constants.EnergyAddPrice = 500;
        for (int i = 1; i < UserPrefs.HealthBarCounter; i++)
        {
            Constants.HealthAddPrice = Constants.HealthAddPrice + 50 * (i - 1);
        }
        for (int j = 1; j < UserPrefs.AttackBarCounter; j++)
        {
            Constants.AttackAddPrice = Constants.AttackAddPrice + 50 * (j - 1);
        }
        for (int k = 1; k < UserPrefs.EnergyBarCounter; k++)
        {
            Constants.EnergyAddPrice = Constants.EnergyAddPrice + 50 * (k - 1);
        }
        this.healthLabel.GetComponent<UILabel>().text = (Constants.HealthAddPrice + 50 * (UserPrefs.HealthBarCounter - 1)).ToString();
        this.AttackLabel.GetComponent<UILabel>().text = (Constants.AttackAddPrice + 50 * (UserPrefs.AttackBarCounter - 1)).ToString();
        this.EnergyLabel.GetComponent<UILabel>().text = (Constants.EnergyAddPrice + 50 * (UserPrefs.EnergyBarCounter - 1)).ToString();
        if (base.gameObject.name.Equals("btnAttacKPurchase"))
        {
            if (UserPrefs.AttackBarCounter >= 10)
            {
                base.transform.FindChild("Background").gameObject.SetActive(false);
                base.collider.enabled = false;
                this.AttackLabel.gameObject.SetActive(false);
            }
            for (int l = 1; l <= UserPrefs.HealthBarCounter; l++)
            {
                string barName = string.Concat("Healthbar_", l.ToString());
                UnityEngine.GameObject bar = GameObject.Find(barName);
                bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
            }
            for (int m = 1; m <= UserPrefs.AttackBarCounter; m++)
            {
                string barName = string.Concat("Attackbar_", m.ToString());
                UnityEngine.GameObject bar = GameObject.Find(barName);
                bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
            }
            for (int n = 1; n <= UserPrefs.EnergyBarCounter; n++)
            {
                string barName = string.Concat("Energybar_", n.ToString());
                UnityEngine.GameObject bar = GameObject.Find(barName);
                bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
            }
        }
        if (base.gameObject.name.Equals("btnEnergyPurchase") && UserPrefs.EnergyBarCounter >= 10)
        {
            base.transform.FindChild("Background").gameObject.SetActive(false);
            base.collider.enabled = false;
            this.EnergyLabel.gameObject.SetActive(false);
        }
        if (base.gameObject.name.Equals("btnHealthPurchase") && UserPrefs.HealthBarCounter >= 10)
        {
            base.transform.FindChild("Background").gameObject.SetActive(false);
            base.collider.enabled = false;
            this.healthLabel.gameObject.SetActive(false);
        }
    }

    private void test()
    {
        SingeltonBase<MenuManager>.Instance.PurchaseProductResult("android.test.purchased", true);
    }

    public void UpdateCoins()
    {
        if (UserPrefs.totalCoins <= 0)
        {
            UserPrefs.totalCoins = 0;
        }
        this.Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
    }
}
