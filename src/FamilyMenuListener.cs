/*
 * Runs the family screen. There, a one-time payment unlocks each of two family members, and
 * further coins buy up to ten levels for each. As on the evolve screen, the component can sit on
 * more than one button and branches on its GameObject name. Start sets the static
 * Constants.Family1AddPrice and Family2AddPrice from the UserPrefs unlock flags and counters and
 * lays out labels and bars. OnClick spends coins or requests a coin package through GameManager,
 * and Update redraws the coin label every frame.
 */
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

    /// <summary>
    /// Loaded in Start and instantiated beside the button after each successful unlock or level
    /// purchase.
    /// </summary>
    private GameObject upgradeEffect;

    private Vector3 upgradeEffectPosition;

    private int family1UpgradePrice;

    private int family2UpgradePrice;

    /// <summary>
    /// Dispatches on this GameObject's name. Names other than the back button and the two purchase
    /// buttons are ignored.
    /// </summary>
    private void OnClick()
    {
        if (name.Equals("btnBack"))
        {
            Close();
            return;
        }
        if (name.Equals("btnFamily1Purchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            // Member 1 is not yet unlocked, so this click pays the unlock price, which Start sets
            // to 1200.
            if (!UserPrefs.supportAnimal1)
            {
                if (UserPrefs.totalCoins >= Constants.Family1AddPrice)
                {
                    upgradeEffectPosition = new Vector3(transform.position.x + 0.5f, transform.position.y + 0.03f, transform.position.z - 0.05f);
                    Instantiate(upgradeEffect, upgradeEffectPosition, transform.rotation);
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Family::Unlock::Member1");
                    // The unlock also counts as a level. The price drops to the first level price
                    // of 100, the description and bars are shown, the unlock label is hidden, and
                    // the counter advances so the bar with the new counter number is filled at
                    // once.
                    UserPrefs.totalCoins = UserPrefs.totalCoins - Constants.Family1AddPrice;
                    UserPrefs.supportAnimal1 = true;
                    UserPrefs.Save();
                    Constants.Family1AddPrice = 100;
                    family1LabelDescription.gameObject.SetActive(true);
                    family1Bars.SetActive(true);
                    family1UnlockLabel.gameObject.SetActive(false);
                    UserPrefs.Family1Counter++;
                    UserPrefs.Save();
                    string barName = "Family1bar_" + UserPrefs.Family1Counter;
                    GameObject bar = GameObject.Find(barName);
                    bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                    family1PriceLabel.GetComponent<UILabel>().text = Constants.Family1AddPrice.ToString();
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
                    transform.FindChild("Background").gameObject.SetActive(false);
                    collider.enabled = false;
                    family1PriceLabel.gameObject.SetActive(false);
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
                // Level purchase. The current price is deducted and saved before the counter
                // moves.
                upgradeEffectPosition = new Vector3(transform.position.x + 0.5f, transform.position.y + 0.03f, transform.position.z - 0.05f);
                Instantiate(upgradeEffect, upgradeEffectPosition, transform.rotation);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                UserPrefs.totalCoins = UserPrefs.totalCoins - Constants.Family1AddPrice;
                UserPrefs.Save();
                // The bar filled is the one after the current counter, so counter 3 fills
                // Family1bar_4. With counter 10 no bar is filled.
                if (UserPrefs.Family1Counter < 10)
                {
                    string barName = "Family1bar_" + (UserPrefs.Family1Counter + 1);
                    GameObject bar = GameObject.Find(barName);
                    bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                }
                // A counter of 9 means this purchase reaches the tenth level, so the button is
                // disabled in the same click.
                if (UserPrefs.Family1Counter == 9)
                {
                    transform.FindChild("Background").gameObject.SetActive(false);
                    collider.enabled = false;
                    family1PriceLabel.gameObject.SetActive(false);
                }
                UserPrefs.Family1Counter++;
                // The new price adds 25 for each level beyond the first, using the incremented
                // counter. From 100 at counter 1, the next click gives counter 2 and 125, then
                // counter 3 and 175. Start reproduces the same figures from the saved counter.
                Constants.Family1AddPrice = Constants.Family1AddPrice + 25 * (UserPrefs.Family1Counter - 1);
                family1PriceLabel.GetComponent<UILabel>().text = Constants.Family1AddPrice.ToString();
            }
            return;
        }
        // Member 2 works like member 1, with its own flag, counter, price, bars and labels. Only
        // the effect's y offset differs.
        if (name.Equals("btnFamily2Purchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            if (!UserPrefs.supportAnimal2)
            {
                if (UserPrefs.totalCoins >= Constants.Family2AddPrice)
                {
                    upgradeEffectPosition = new Vector3(transform.position.x + 0.5f, transform.position.y - 0.01f, transform.position.z - 0.05f);
                    Instantiate(upgradeEffect, upgradeEffectPosition, transform.rotation);
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Family::Unlock::Member2");
                    UserPrefs.totalCoins -= Constants.Family2AddPrice;
                    UserPrefs.supportAnimal2 = true;
                    UserPrefs.Save();
                    Constants.Family2AddPrice = 100;
                    family2LabelDescription.gameObject.SetActive(true);
                    family2Bars.SetActive(true);
                    family2UnlockLabel.gameObject.SetActive(false);
                    UserPrefs.Family2Counter++;
                    UserPrefs.Save();
                    string barName = "Family2bar_" + UserPrefs.Family2Counter;
                    GameObject bar = GameObject.Find(barName);
                    bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                    family2PriceLabel.GetComponent<UILabel>().text = Constants.Family2AddPrice.ToString();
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
                    transform.FindChild("Background").gameObject.SetActive(false);
                    collider.enabled = false;
                    family2PriceLabel.gameObject.SetActive(false);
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
                upgradeEffectPosition = new Vector3(transform.position.x + 0.5f, transform.position.y - 0.01f, transform.position.z - 0.05f);
                Instantiate(upgradeEffect, upgradeEffectPosition, transform.rotation);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                UserPrefs.totalCoins -= Constants.Family2AddPrice;
                UserPrefs.Save();
                if (UserPrefs.Family2Counter < 10)
                {
                    // Fills the bar after the current counter, using Family2bar_N naming.
                    string barName = "Family2bar_" + (UserPrefs.Family2Counter + 1);
                    GameObject bar = GameObject.Find(barName);
                    bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                }
                // This click takes the counter from 9 to 10, so the button is disabled at once.
                if (UserPrefs.Family2Counter == 9)
                {
                    transform.FindChild("Background").gameObject.SetActive(false);
                    collider.enabled = false;
                    family2PriceLabel.gameObject.SetActive(false);
                }
                UserPrefs.Family2Counter++;
                // Same 25-step price rule as member 1.
                Constants.Family2AddPrice = Constants.Family2AddPrice + 25 * (UserPrefs.Family2Counter - 1);
                family2PriceLabel.GetComponent<UILabel>().text = Constants.Family2AddPrice.ToString();
            }
            return;
        }
    }

    /// <summary>
    /// Same teardown as the evolve screen, but for the FamilyMenu tag. It removes the optional
    /// LevelThankyou object and the menu, unloads unused assets, then goes back to MAINMENU through
    /// GameManager and MenuManager.
    /// </summary>
    public void Close()
    {
        if (GameObject.FindGameObjectWithTag("LevelThankyou") != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("LevelThankyou"));
        }
        Destroy(GameObject.FindGameObjectWithTag("FamilyMenu"));
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        SingeltonBase<MenuManager>.Instance.StartMenu();
    }

    private void Start()
    {
        upgradeEffect = (GameObject)Resources.Load("Effects/UpgradeEffect");
        Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
        // Only the member-1 button's instance sets up prices, labels and bars for both members,
        // and the member-2 instance just checks its own cap further down. OnClick reads the static
        // prices that this block sets.
        if (gameObject.name.Equals("btnFamily1Purchase"))
        {
            if (!UserPrefs.supportAnimal1)
            {
                // Before unlocking, the 1200 unlock price is shown and the level bars and
                // description are hidden.
                Constants.Family1AddPrice = 1200;
                family1LabelDescription.gameObject.SetActive(false);
                family1Bars.SetActive(false);
                family1PriceLabel.GetComponent<UILabel>().text = Constants.Family1AddPrice.ToString();
            }
            else
            {
                // Rebuilds the level price as 100 plus 25*(i-1) for i from 1 to the counter.
                // Counter 3 gives 100 + 0 + 25 + 50 = 175, the same as the click path produces.
                Constants.Family1AddPrice = 100;
                for (int i = 1; i <= UserPrefs.Family1Counter; i++)
                {
                    Constants.Family1AddPrice = Constants.Family1AddPrice + 25 * (i - 1);
                }
                family1LabelDescription.gameObject.SetActive(true);
                family1Bars.SetActive(true);
                family1UnlockLabel.gameObject.SetActive(false);
                family1PriceLabel.GetComponent<UILabel>().text = Constants.Family1AddPrice.ToString();
                // Fills bars 1 through the counter. Each bar must exist and be active for
                // GameObject.Find to return it.
                for (int i = 1; i <= UserPrefs.Family1Counter; i++)
                {
                    string barName = "Family1bar_" + i;
                    GameObject bar = GameObject.Find(barName);
                    bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                }
                // With a counter above 9, the tenth bar is filled explicitly and member 1's button
                // is switched off.
                if (UserPrefs.Family1Counter > 9)
                {
                    string lastBarName = "Family1bar_10";
                    GameObject lastBar = GameObject.Find(lastBarName);
                    lastBar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                }
                if (UserPrefs.Family1Counter > 9 && gameObject.name == "btnFamily1Purchase")
                {
                    transform.FindChild("Background").gameObject.SetActive(false);
                    collider.enabled = false;
                    family1PriceLabel.gameObject.SetActive(false);
                }
            }
            // Member 2 is laid out from the member-1 instance, with the same unlock and price
            // rules.
            if (!UserPrefs.supportAnimal2)
            {
                Constants.Family2AddPrice = 1200;
                family2LabelDescription.gameObject.SetActive(false);
                family2Bars.SetActive(false);
                family2PriceLabel.GetComponent<UILabel>().text = Constants.Family2AddPrice.ToString();
            }
            else
            {
                Constants.Family2AddPrice = 100;
                for (int i = 1; i <= UserPrefs.Family2Counter; i++)
                {
                    Constants.Family2AddPrice = Constants.Family2AddPrice + 25 * (i - 1);
                }
                family2LabelDescription.gameObject.SetActive(true);
                family2Bars.SetActive(true);
                family2UnlockLabel.gameObject.SetActive(false);
                family2PriceLabel.GetComponent<UILabel>().text = Constants.Family2AddPrice.ToString();
                for (int i = 1; i <= UserPrefs.Family2Counter; i++)
                {
                    string barName = "Family2bar_" + i;
                    GameObject bar = GameObject.Find(barName);
                    bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                }
                if (UserPrefs.Family2Counter > 9)
                {
                    string lastBarName = "Family2bar_10";
                    GameObject lastBar = GameObject.Find(lastBarName);
                    lastBar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                }
                if (UserPrefs.Family2Counter >= 9 && gameObject.name == "btnFamily2Purchase")
                {
                    transform.FindChild("Background").gameObject.SetActive(false);
                    collider.enabled = false;
                    family2PriceLabel.gameObject.SetActive(false);
                }
                UserPrefs.Save();
            }
        }
        // The member-2 button's own instance disables itself when its counter is 10 or more.
        if (gameObject.name.Equals("btnFamily2Purchase") && UserPrefs.Family2Counter >= 10)
        {
            transform.FindChild("Background").gameObject.SetActive(false);
            collider.enabled = false;
            family2PriceLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs every frame. It clamps a zero or negative total to 0 and redraws the coin label, so any
    /// change to UserPrefs.totalCoins shows up within a frame.
    /// </summary>
    private void Update()
    {
        if (UserPrefs.totalCoins <= 0)
        {
            UserPrefs.totalCoins = 0;
        }
        Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
    }

    /// <summary>
    /// Redraws the coin label without the clamp that Update applies.
    /// </summary>
    public void UpdateCoins()
    {
        Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
    }
}
