using System;
using UnityEngine;

public class FamilyMenuListener : MonoBehaviour
{
    public UILabel Coins;

    public UILabel family1PriceLabel;

    public UILabel family2PriceLabel;

    public UILabel family1UnlockLabel;

    public UILabel family2UnlockLabel;

    public UILabel family1LabelDescription;

    public UILabel family2LabelDescription;

    public GameObject family1Bars;

    public GameObject family2Bars;

    private GameObject upgradeEffect;

    private Vector3 upgradeEffectPosition;

    private int family1UpgradePrice;

    private int family2UpgradePrice;

    public FamilyMenuListener()
    {
    }

    private void OnClick()
    {
        if (base.name.Equals("btnBack"))
        {
            this.Close();
            return;
        }
        if (base.name.Equals("btnFamily1Purchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            if (!UserPrefs.supportAnimal1)
            {
                if (UserPrefs.totalCoins >= Constants.Family1AddPrice)
                {
                    this.upgradeEffectPosition = new Vector3(base.transform.position.x + 0.5f, base.transform.position.y + 0.03f, base.transform.position.z - 0.05f);
                    UnityEngine.Object.Instantiate(this.upgradeEffect, this.upgradeEffectPosition, base.transform.rotation);
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Family::Unlock::Member1");
                    UserPrefs.totalCoins = UserPrefs.totalCoins - Constants.Family1AddPrice;
                    UserPrefs.supportAnimal1 = true;
                    UserPrefs.Save();
                    Constants.Family1AddPrice = 100;
                    this.family1LabelDescription.gameObject.SetActive(true);
                    this.family1Bars.SetActive(true);
                    this.family1UnlockLabel.gameObject.SetActive(false);
                    UserPrefs.Family1Counter++;
                    UserPrefs.Save();
                    string barName = string.Concat("Family1bar_", UserPrefs.Family1Counter.ToString());
                    UnityEngine.GameObject bar = GameObject.Find(barName);
                    bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                    this.family1PriceLabel.GetComponent<UILabel>().text = Constants.Family1AddPrice.ToString();
                }
                else if (Constants.Family1AddPrice <= 2500)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins2500");
                }
                else if (Constants.Family1AddPrice <= 8000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins8000");
                }
                else if (Constants.Family1AddPrice <= 11000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins11000");
                }
                else if (Constants.Family1AddPrice <= 23500)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins23500");
                }
                else if (Constants.Family1AddPrice <= 40000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins40000");
                }
            }
            else if (UserPrefs.totalCoins < Constants.Family1AddPrice || UserPrefs.Family1Counter > 10)
            {
                if (UserPrefs.Family1Counter >= 10)
                {
                    base.transform.FindChild("Background").gameObject.SetActive(false);
                    base.collider.enabled = false;
                    this.family1PriceLabel.gameObject.SetActive(false);
                }
                else if (Constants.Family1AddPrice <= 2500)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins2500");
                }
                else if (Constants.Family1AddPrice <= 8000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins8000");
                }
                else if (Constants.Family1AddPrice <= 11000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins11000");
                }
                else if (Constants.Family1AddPrice <= 23500)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins23500");
                }
                else if (Constants.Family1AddPrice <= 40000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins40000");
                }
            }
            else
            {
                this.upgradeEffectPosition = new Vector3(base.transform.position.x + 0.5f, base.transform.position.y + 0.03f, base.transform.position.z - 0.05f);
                UnityEngine.Object.Instantiate(this.upgradeEffect, this.upgradeEffectPosition, base.transform.rotation);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                UserPrefs.totalCoins = UserPrefs.totalCoins - Constants.Family1AddPrice;
                UserPrefs.Save();
                if (UserPrefs.Family1Counter < 10)
                {
                    string barName = string.Concat("Family1bar_", (UserPrefs.Family1Counter + 1).ToString());
                    UnityEngine.GameObject bar = GameObject.Find(barName);
                    bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                }
                if (UserPrefs.Family1Counter == 9)
                {
                    base.transform.FindChild("Background").gameObject.SetActive(false);
                    base.collider.enabled = false;
                    this.family1PriceLabel.gameObject.SetActive(false);
                }
                UserPrefs.Family1Counter++;
                Constants.Family1AddPrice = Constants.Family1AddPrice + 25 * (UserPrefs.Family1Counter - 1);
                this.family1PriceLabel.GetComponent<UILabel>().text = Constants.Family1AddPrice.ToString();
            }
            return;
        }
        if (base.name.Equals("btnFamily2Purchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            if (!UserPrefs.supportAnimal2)
            {
                if (UserPrefs.totalCoins >= Constants.Family2AddPrice)
                {
                    this.upgradeEffectPosition = new Vector3(base.transform.position.x + 0.5f, base.transform.position.y - 0.01f, base.transform.position.z - 0.05f);
                    UnityEngine.Object.Instantiate(this.upgradeEffect, this.upgradeEffectPosition, base.transform.rotation);
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Family::Unlock::Member2");
                    UserPrefs.totalCoins -= Constants.Family2AddPrice;
                    UserPrefs.supportAnimal2 = true;
                    UserPrefs.Save();
                    Constants.Family2AddPrice = 100;
                    this.family2LabelDescription.gameObject.SetActive(true);
                    this.family2Bars.SetActive(true);
                    this.family2UnlockLabel.gameObject.SetActive(false);
                    UserPrefs.Family2Counter++;
                    UserPrefs.Save();
                    string barName = string.Concat("Family2bar_", UserPrefs.Family2Counter.ToString());
                    UnityEngine.GameObject bar = GameObject.Find(barName);
                    bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                    this.family2PriceLabel.GetComponent<UILabel>().text = Constants.Family2AddPrice.ToString();
                }
                else if (Constants.Family2AddPrice <= 2500)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins2500");
                }
                else if (Constants.Family2AddPrice <= 8000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins8000");
                }
                else if (Constants.Family2AddPrice <= 11000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins11000");
                }
                else if (Constants.Family2AddPrice <= 23500)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins23500");
                }
                else if (Constants.Family2AddPrice <= 40000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins40000");
                }
            }
            else if (UserPrefs.totalCoins < Constants.Family2AddPrice || UserPrefs.Family2Counter > 10)
            {
                if (UserPrefs.Family2Counter >= 10)
                {
                    base.transform.FindChild("Background").gameObject.SetActive(false);
                    base.collider.enabled = false;
                    this.family2PriceLabel.gameObject.SetActive(false);
                }
                else if (Constants.Family2AddPrice <= 2500)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins2500");
                }
                else if (Constants.Family2AddPrice <= 8000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins8000");
                }
                else if (Constants.Family2AddPrice <= 11000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins11000");
                }
                else if (Constants.Family2AddPrice <= 23500)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins23500");
                }
                else if (Constants.Family2AddPrice <= 40000)
                {
                    SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.wilddog.coins40000");
                }
            }
            else
            {
                this.upgradeEffectPosition = new Vector3(base.transform.position.x + 0.5f, base.transform.position.y - 0.01f, base.transform.position.z - 0.05f);
                UnityEngine.Object.Instantiate(this.upgradeEffect, this.upgradeEffectPosition, base.transform.rotation);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                UserPrefs.totalCoins -= Constants.Family2AddPrice;
                UserPrefs.Save();
                if (UserPrefs.Family2Counter < 10)
                {
                    string barName = string.Concat("Family2bar_", (UserPrefs.Family2Counter + 1).ToString());
                    UnityEngine.GameObject bar = GameObject.Find(barName);
                    bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                }
                if (UserPrefs.Family2Counter == 9)
                {
                    base.transform.FindChild("Background").gameObject.SetActive(false);
                    base.collider.enabled = false;
                    this.family2PriceLabel.gameObject.SetActive(false);
                }
                UserPrefs.Family2Counter++;
                Constants.Family2AddPrice = Constants.Family2AddPrice + 25 * (UserPrefs.Family2Counter - 1);
                this.family2PriceLabel.GetComponent<UILabel>().text = Constants.Family2AddPrice.ToString();
            }
            return;
        }
    }

    public void Close()
    {
        if (GameObject.FindGameObjectWithTag("LevelThankyou") != null)
        {
            UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("LevelThankyou"));
        }
        UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("FamilyMenu"));
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        SingeltonBase<MenuManager>.Instance.StartMenu();
    }

    private void Start()
    {
        this.upgradeEffect = (GameObject)Resources.Load("Effects/UpgradeEffect");
        this.Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
        if (base.gameObject.name.Equals("btnFamily1Purchase"))
        {
            if (!UserPrefs.supportAnimal1)
            {
                Constants.Family1AddPrice = 1200;
                this.family1LabelDescription.gameObject.SetActive(false);
                this.family1Bars.SetActive(false);
                this.family1PriceLabel.GetComponent<UILabel>().text = Constants.Family1AddPrice.ToString();
            }
            else
            {
                Constants.Family1AddPrice = 100;
                for (int i = 1; i <= UserPrefs.Family1Counter; i++)
                {
                    Constants.Family1AddPrice = Constants.Family1AddPrice + 25 * (i - 1);
                }
                this.family1LabelDescription.gameObject.SetActive(true);
                this.family1Bars.SetActive(true);
                this.family1UnlockLabel.gameObject.SetActive(false);
                this.family1PriceLabel.GetComponent<UILabel>().text = Constants.Family1AddPrice.ToString();
                for (int j = 1; j <= UserPrefs.Family1Counter; j++)
                {
                    string barName = string.Concat("Family1bar_", j.ToString());
                    UnityEngine.GameObject bar = GameObject.Find(barName);
                    bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                }
                if (UserPrefs.Family1Counter > 9)
                {
                    string lastBarName = string.Concat("Family1bar_", 10.ToString());
                    UnityEngine.GameObject lastBar = GameObject.Find(lastBarName);
                    lastBar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                }
                if (UserPrefs.Family1Counter > 9 && base.gameObject.name == "btnFamily1Purchase")
                {
                    base.transform.FindChild("Background").gameObject.SetActive(false);
                    base.collider.enabled = false;
                    this.family1PriceLabel.gameObject.SetActive(false);
                }
            }
            if (!UserPrefs.supportAnimal2)
            {
                Constants.Family2AddPrice = 1200;
                this.family2LabelDescription.gameObject.SetActive(false);
                this.family2Bars.SetActive(false);
                this.family2PriceLabel.GetComponent<UILabel>().text = Constants.Family2AddPrice.ToString();
            }
            else
            {
                Constants.Family2AddPrice = 100;
                for (int k = 1; k <= UserPrefs.Family2Counter; k++)
                {
                    Constants.Family2AddPrice = Constants.Family2AddPrice + 25 * (k - 1);
                }
                this.family2LabelDescription.gameObject.SetActive(true);
                this.family2Bars.SetActive(true);
                this.family2UnlockLabel.gameObject.SetActive(false);
                this.family2PriceLabel.GetComponent<UILabel>().text = Constants.Family2AddPrice.ToString();
                for (int l = 1; l <= UserPrefs.Family2Counter; l++)
                {
                    string barName = string.Concat("Family2bar_", l.ToString());
                    UnityEngine.GameObject bar = GameObject.Find(barName);
                    bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                }
                if (UserPrefs.Family2Counter > 9)
                {
                    string lastBarName = string.Concat("Family2bar_", 10.ToString());
                    UnityEngine.GameObject lastBar = GameObject.Find(lastBarName);
                    lastBar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                }
                if (UserPrefs.Family2Counter >= 9 && base.gameObject.name == "btnFamily2Purchase")
                {
                    base.transform.FindChild("Background").gameObject.SetActive(false);
                    base.collider.enabled = false;
                    this.family2PriceLabel.gameObject.SetActive(false);
                }
                UserPrefs.Save();
            }
        }
        if (base.gameObject.name.Equals("btnFamily2Purchase") && UserPrefs.Family2Counter >= 10)
        {
            base.transform.FindChild("Background").gameObject.SetActive(false);
            base.collider.enabled = false;
            this.family2PriceLabel.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (UserPrefs.totalCoins <= 0)
        {
            UserPrefs.totalCoins = 0;
        }
        this.Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
    }

    public void UpdateCoins()
    {
        this.Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
    }
}
