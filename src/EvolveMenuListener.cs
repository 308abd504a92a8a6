/*
 * Runs the evolve upgrade screen, where coins buy up to ten levels each of attack, energy and
 * health. The component can sit on several buttons and branches on its own GameObject name, both
 * in Start and in OnClick. Start rebuilds the three base prices in the static Constants fields
 * from the saved bar counters in UserPrefs and fills the bar sprites. OnClick then either spends
 * coins and advances one counter, or asks GameManager to buy a coin package sized to the
 * shortfall. Once a counter reaches 10, that button's background, collider and price label are
 * switched off, and Close tears the screen down and returns to the main menu.
 */
using UnityEngine;

public class EvolveMenuListener : MonoBehaviour
{
    public UILabel Coins;

    public UILabel healthLabel;

    public UILabel AttackLabel;

    public UILabel EnergyLabel;

    /// <summary>
    /// Prefab loaded in Start from Resources. OnClick instantiates a copy beside the button on each
    /// successful upgrade, so OnClick relies on Start having run first.
    /// </summary>
    private GameObject upgradeEffect;

    /// <summary>
    /// Recomputed on every upgrade from the button's own transform, with a slightly different y
    /// offset for each stat.
    /// </summary>
    private Vector3 upgradeEffectPosition;

    /// <summary>
    /// Called for a UI click on the GameObject this component sits on. The branch is picked by that
    /// object's name, so a button with any other name does nothing.
    /// </summary>
    private void OnClick()
    {
        if (name.Equals("btnBack"))
        {
            Close();
            return;
        }
        if (name.Equals("btnAttacKPurchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            // The price paid is the stored base price plus 50 for each level already bought beyond
            // the first. For example, AttackAddPrice 550 with AttackBarCounter 3 gives 550 + 50*2
            // = 650, the same figure shown on AttackLabel. The counter check caps attack at ten
            // levels.
            if (UserPrefs.totalCoins >= Constants.AttackAddPrice + 50 * (UserPrefs.AttackBarCounter - 1) && UserPrefs.AttackBarCounter < 10)
            {
                upgradeEffectPosition = new Vector3(transform.position.x + 0.5f, transform.position.y + 0.012f, transform.position.z - 0.05f);
                Instantiate(upgradeEffect, upgradeEffectPosition, transform.rotation);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Attack");
                // The stored base advances by the same 50*(counter-1) step, so it equals the price
                // just checked and the deduction below charges exactly that amount: 550 becomes
                // 650.
                Constants.AttackAddPrice += 50 * (UserPrefs.AttackBarCounter - 1);
                UserPrefs.totalCoins -= Constants.AttackAddPrice;
                // The counter rises after the deduction, and the new counter and coin total are
                // persisted together in one Save.
                UserPrefs.AttackBarCounter++;
                UserPrefs.Save();
                // Bars are scene objects named Attackbar_1 to Attackbar_10, and the new counter
                // value names the bar to fill. GameObject.Find only returns active objects, and a
                // missing bar makes the next line throw.
                string barName = "Attackbar_" + UserPrefs.AttackBarCounter;
                GameObject bar = GameObject.Find(barName);
                bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                // Shows the next price. Continuing the example, 650 + 50*3 = 800, which matches
                // what Start computes for counter 4.
                AttackLabel.GetComponent<UILabel>().text = (Constants.AttackAddPrice + 50 * (UserPrefs.AttackBarCounter - 1)).ToString();
                Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
            }
            else if (UserPrefs.totalCoins < Constants.AttackAddPrice)
            {
                // The shortfall is measured against the stored base price, not the displayed one,
                // and the first band it fits picks the package. A shortfall of 550 requests the
                // package ending in coins2500, and 9000 requests the one ending in coins11000.
                // Above 40000 no purchase is started. If coins cover the base price but not the
                // displayed price and the counter is under 10, none of the branches run.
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
                // Reached when the counter is already at the cap, and switches the button off so
                // it can no longer be clicked.
                transform.FindChild("Background").gameObject.SetActive(false);
                collider.enabled = false;
                AttackLabel.gameObject.SetActive(false);
            }
            // Runs after every branch, so the click that raises the counter to 10 disables the
            // button at once.
            if (UserPrefs.AttackBarCounter >= 10)
            {
                transform.FindChild("Background").gameObject.SetActive(false);
                collider.enabled = false;
                AttackLabel.gameObject.SetActive(false);
            }
            // Returning here keeps the energy and health branches from being tested for the attack
            // button.
            return;
        }
        if (name.Equals("btnEnergyPurchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            // Same pricing as attack: base price plus 50 per extra level, capped at ten levels.
            // Here the base advances before the analytics event and effect, and the deduction uses
            // the advanced value.
            if (UserPrefs.totalCoins >= Constants.EnergyAddPrice + 50 * (UserPrefs.EnergyBarCounter - 1) && UserPrefs.EnergyBarCounter < 10)
            {
                Constants.EnergyAddPrice += 50 * (UserPrefs.EnergyBarCounter - 1);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Energy");
                upgradeEffectPosition = new Vector3(transform.position.x + 0.5f, transform.position.y - 0.002f, transform.position.z - 0.05f);
                Instantiate(upgradeEffect, upgradeEffectPosition, transform.rotation);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                UserPrefs.totalCoins -= Constants.EnergyAddPrice;
                UserPrefs.EnergyBarCounter++;
                UserPrefs.Save();
                // Energy bars use the Energybar_N naming and are looked up with the already
                // incremented counter.
                string barName = "Energybar_" + UserPrefs.EnergyBarCounter;
                GameObject bar = GameObject.Find(barName);
                bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                EnergyLabel.GetComponent<UILabel>().text = (Constants.EnergyAddPrice + 50 * (UserPrefs.EnergyBarCounter - 1)).ToString();
                Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
            }
            else if (UserPrefs.totalCoins < Constants.EnergyAddPrice)
            {
                // Same shortfall bands as the attack button, measured against EnergyAddPrice.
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
                transform.FindChild("Background").gameObject.SetActive(false);
                collider.enabled = false;
                EnergyLabel.gameObject.SetActive(false);
            }
            // Disables the energy button once its counter reaches 10, including on the click that
            // reached it.
            if (UserPrefs.EnergyBarCounter >= 10)
            {
                transform.FindChild("Background").gameObject.SetActive(false);
                collider.enabled = false;
                EnergyLabel.gameObject.SetActive(false);
            }
        }
        else if (name.Equals("btnHealthPurchase"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            // Health uses the same 50-step price rule and the same ten-level cap.
            if (UserPrefs.totalCoins >= Constants.HealthAddPrice + 50 * (UserPrefs.HealthBarCounter - 1) && UserPrefs.HealthBarCounter < 10)
            {
                upgradeEffectPosition = new Vector3(transform.position.x + 0.5f, transform.position.y - 0.005f, transform.position.z - 0.05f);
                Instantiate(upgradeEffect, upgradeEffectPosition, transform.rotation);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
                Constants.HealthAddPrice += 50 * (UserPrefs.HealthBarCounter - 1);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Health");
                healthLabel.GetComponent<UILabel>().text = (Constants.HealthAddPrice + 50 * (UserPrefs.HealthBarCounter - 1)).ToString();
                UserPrefs.totalCoins -= Constants.HealthAddPrice;
                UserPrefs.HealthBarCounter++;
                UserPrefs.Save();
                // Health bars use the Healthbar_N naming and are looked up with the incremented
                // counter.
                string barName = "Healthbar_" + UserPrefs.HealthBarCounter;
                GameObject bar = GameObject.Find(barName);
                bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
                healthLabel.GetComponent<UILabel>().text = (Constants.HealthAddPrice + 50 * (UserPrefs.HealthBarCounter - 1)).ToString();
                Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
            }
            else if (UserPrefs.totalCoins < Constants.HealthAddPrice)
            {
                // Same shortfall bands, measured against HealthAddPrice.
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
                transform.FindChild("Background").gameObject.SetActive(false);
                collider.enabled = false;
                healthLabel.gameObject.SetActive(false);
            }
            // Disables the health button once the cap is reached.
            if (UserPrefs.HealthBarCounter >= 10)
            {
                transform.FindChild("Background").gameObject.SetActive(false);
                collider.enabled = false;
                healthLabel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Destroys the object tagged LevelThankyou if there is one, then the one tagged EvolveMenu. It
    /// unloads unused assets, switches GameManager to MAINMENU with a click sound and restarts the
    /// menu through MenuManager.
    /// </summary>
    public void Close()
    {
        // FindGameObjectWithTag returns null when no object carries the tag, so the thank-you
        // object is destroyed only if it exists.
        if (GameObject.FindGameObjectWithTag("LevelThankyou") != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("LevelThankyou"));
        }
        Destroy(GameObject.FindGameObjectWithTag("EvolveMenu"));
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        SingeltonBase<MenuManager>.Instance.StartMenu();
    }

    /// <summary>
    /// Each instance resets the shared static prices to 500 and rebuilds them from the same saved
    /// counters, so every button's Start arrives at the same values.
    /// </summary>
    private void Start()
    {
        upgradeEffect = (GameObject)Resources.Load("Effects/UpgradeEffect");
        Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
        Constants.HealthAddPrice = 500;
        Constants.AttackAddPrice = 500;
        Constants.EnergyAddPrice = 500;
        // Rebuilds the base by repeating the 50-step increases. For counter 4 this gives 500 + 0 +
        // 50 + 100 = 650, and a counter of 1 or less leaves 500.
        for (int i = 1; i < UserPrefs.HealthBarCounter; i++)
        {
            Constants.HealthAddPrice = Constants.HealthAddPrice + 50 * (i - 1);
        }
        for (int i = 1; i < UserPrefs.AttackBarCounter; i++)
        {
            Constants.AttackAddPrice = Constants.AttackAddPrice + 50 * (i - 1);
        }
        for (int i = 1; i < UserPrefs.EnergyBarCounter; i++)
        {
            Constants.EnergyAddPrice = Constants.EnergyAddPrice + 50 * (i - 1);
        }
        // The displayed price adds one more step: 650 + 50*3 = 800 for counter 4.
        healthLabel.GetComponent<UILabel>().text = (Constants.HealthAddPrice + 50 * (UserPrefs.HealthBarCounter - 1)).ToString();
        AttackLabel.GetComponent<UILabel>().text = (Constants.AttackAddPrice + 50 * (UserPrefs.AttackBarCounter - 1)).ToString();
        EnergyLabel.GetComponent<UILabel>().text = (Constants.EnergyAddPrice + 50 * (UserPrefs.EnergyBarCounter - 1)).ToString();
        // Only the instance named btnAttacKPurchase fills the bar sprites, and it fills them for
        // all three stats, from bar 1 up to each saved counter.
        if (gameObject.name.Equals("btnAttacKPurchase"))
        {
            if (UserPrefs.AttackBarCounter >= 10)
            {
                transform.FindChild("Background").gameObject.SetActive(false);
                collider.enabled = false;
                AttackLabel.gameObject.SetActive(false);
            }
            // Each bar from 1 up to the counter must exist and be active. Otherwise
            // GameObject.Find returns null and the sprite access throws.
            for (int i = 1; i <= UserPrefs.HealthBarCounter; i++)
            {
                string barName = "Healthbar_" + i;
                GameObject bar = GameObject.Find(barName);
                bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
            }
            for (int i = 1; i <= UserPrefs.AttackBarCounter; i++)
            {
                string barName = "Attackbar_" + i;
                GameObject bar = GameObject.Find(barName);
                bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
            }
            for (int i = 1; i <= UserPrefs.EnergyBarCounter; i++)
            {
                string barName = "Energybar_" + i;
                GameObject bar = GameObject.Find(barName);
                bar.GetComponentInChildren<UISprite>().spriteName = "bar-fill";
            }
        }
        // The energy and health buttons only check their own cap here.
        if (gameObject.name.Equals("btnEnergyPurchase") && UserPrefs.EnergyBarCounter >= 10)
        {
            transform.FindChild("Background").gameObject.SetActive(false);
            collider.enabled = false;
            EnergyLabel.gameObject.SetActive(false);
        }
        if (gameObject.name.Equals("btnHealthPurchase") && UserPrefs.HealthBarCounter >= 10)
        {
            transform.FindChild("Background").gameObject.SetActive(false);
            collider.enabled = false;
            healthLabel.gameObject.SetActive(false);
        }
    }

    private void test()
    {
        SingeltonBase<MenuManager>.Instance.PurchaseProductResult("android.test.purchased", true);
    }

    /// <summary>
    /// Clamps a zero or negative coin total to 0 before redrawing the coin label. It is public, so
    /// it can be called after the total changes.
    /// </summary>
    public void UpdateCoins()
    {
        if (UserPrefs.totalCoins <= 0)
        {
            UserPrefs.totalCoins = 0;
        }
        Coins.GetComponent<UILabel>().text = UserPrefs.totalCoins.ToString();
    }
}
