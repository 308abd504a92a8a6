/*
 * Holds the saved progress as static fields that are filled from PreviewLabs.PlayerPrefs once,
 * before the class is first used, so the fields do not follow later changes to the stored prefs
 * during the run. Other code reads and changes these fields directly, and nothing reaches the
 * prefs until Save is called. Save writes every saved field back under the key it was read from
 * and then flushes. A new saved field needs both a read here and a matching line in Save with the
 * identical key string; without the read it resets on each start, and without the write it is
 * never stored.
 */
using PreviewLabs;

/// <summary>
/// The player's saved progress. Each field is read from the prefs when the game starts, and Save
/// writes them all back and flushes the file.
/// </summary>
public static class UserPrefs
{
	// A build switch, not saved.
	public static bool isAmazonBuild = false;

	// 2 is the on-screen joystick mode.
	public static int accelerometerFactor = PlayerPrefs.GetInt("accelerometerFactor", 2);
	public static bool isSound = PlayerPrefs.GetBool("isSound", true);
	public static int currentEpisode = PlayerPrefs.GetInt("currentEpisode", 1);
	public static int currentLevel = PlayerPrefs.GetInt("currentLevel", 1);
	/// <summary>
	/// Fields read with no default start at 0 or false on a first run, when their key is not yet
	/// stored.
	/// </summary>
	public static int currentVehicle = PlayerPrefs.GetInt("currentVehicle");
	public static int totalCoins = PlayerPrefs.GetInt("totalCoins");
	public static int coinsCollected = PlayerPrefs.GetInt("coinsCollected");
	public static int questIterations = PlayerPrefs.GetInt("questIterations");
	// Snake, lion, rhino and elephant.
	public static int remainingUnlockAnimal = PlayerPrefs.GetInt("remainingUnlockAnimal", 4);
	// The bars start at the base bar; prices count from counter - 1.
	public static int AttackBarCounter = PlayerPrefs.GetInt("AttackBarCounter", 1);
	public static int EnergyBarCounter = PlayerPrefs.GetInt("EnergyBarCounter", 1);
	public static int HealthBarCounter = PlayerPrefs.GetInt("HealthBarCounter", 1);
	public static int Family1Counter = PlayerPrefs.GetInt("Family1Counter");
	public static int Family2Counter = PlayerPrefs.GetInt("Family2Counter");
	public static bool supportAnimal1 = PlayerPrefs.GetBool("supportAnimal1");
	public static bool supportAnimal2 = PlayerPrefs.GetBool("supportAnimal2");
	public static bool isLionUnlock = PlayerPrefs.GetBool("isLionUnlock");
	public static bool isSnakeUnlock = PlayerPrefs.GetBool("isSnakeUnlock");
	public static bool isRhinoUnlock = PlayerPrefs.GetBool("isRhinoUnlock");
	public static bool isElephantUnlock = PlayerPrefs.GetBool("isElephantUnlock");
	public static bool isIgnoreAds = PlayerPrefs.GetBool("isIgnoreAds");
	public static bool isCoinsPurchsed = PlayerPrefs.GetBool("isCoinsPurchsed");
	public static bool isRatesUS = PlayerPrefs.GetBool("isRatesUS");
	public static bool openDoor = PlayerPrefs.GetBool("openDoor");
	public static bool closeDoor = PlayerPrefs.GetBool("closeDoor");

	/// <summary>
	/// Each key must match the one in its read exactly, odd spellings included; a key that differs
	/// is stored but never read back, so the field falls back to its default on the next start.
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.SetInt("accelerometerFactor", accelerometerFactor);
		PlayerPrefs.SetBool("isSound", isSound);
		PlayerPrefs.SetInt("currentEpisode", currentEpisode);
		PlayerPrefs.SetInt("currentLevel", currentLevel);
		PlayerPrefs.SetInt("currentVehicle", currentVehicle);
		PlayerPrefs.SetInt("totalCoins", totalCoins);
		PlayerPrefs.SetInt("coinsCollected", coinsCollected);
		PlayerPrefs.SetInt("questIterations", questIterations);
		PlayerPrefs.SetInt("remainingUnlockAnimal", remainingUnlockAnimal);
		PlayerPrefs.SetInt("AttackBarCounter", AttackBarCounter);
		PlayerPrefs.SetInt("EnergyBarCounter", EnergyBarCounter);
		PlayerPrefs.SetInt("HealthBarCounter", HealthBarCounter);
		PlayerPrefs.SetInt("Family1Counter", Family1Counter);
		PlayerPrefs.SetInt("Family2Counter", Family2Counter);
		PlayerPrefs.SetBool("supportAnimal1", supportAnimal1);
		PlayerPrefs.SetBool("supportAnimal2", supportAnimal2);
		PlayerPrefs.SetBool("isLionUnlock", isLionUnlock);
		PlayerPrefs.SetBool("isSnakeUnlock", isSnakeUnlock);
		PlayerPrefs.SetBool("isRhinoUnlock", isRhinoUnlock);
		PlayerPrefs.SetBool("isElephantUnlock", isElephantUnlock);
		PlayerPrefs.SetBool("isIgnoreAds", isIgnoreAds);
		PlayerPrefs.SetBool("isCoinsPurchsed", isCoinsPurchsed);
		PlayerPrefs.SetBool("isRatesUS", isRatesUS);
		PlayerPrefs.SetBool("openDoor", openDoor);
		PlayerPrefs.SetBool("closeDoor", closeDoor);
		// The Set calls above only change the prefs held in memory; Flush is what writes them to
		// the file, so a quit before it loses every change.
		PlayerPrefs.Flush();
	}
}
