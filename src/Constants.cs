/// <summary>
/// Game-wide settings and the state of the running game, kept for this run only.
/// </summary>
public static class Constants
{
	public static int totalQuests = 20;
	public static int currentQuestCount;
	public static bool isDiggingDone;

	// The player's pace; the family dogs keep up with it.
	public static float walkSpeed = 4f;
	// Flee speeds at experience level 0; ExperienceManager raises them with the level.
	public static float updatedHareSpeed = 2f;
	public static float updatedRatSpeed = 1.5f;
	public static bool isEscapeSpray;

	public static bool isType1Killable = true;
	public static bool isType2Killable = true;
	public static bool isType3Killable = true;

	// The Evolve and Family menus' starting prices.
	public static int HealthAddPrice = 500;
	public static int AttackAddPrice = 500;
	public static int EnergyAddPrice = 500;
	public static int Family1AddPrice = 1200;
	public static int Family2AddPrice = 1200;

	public static int currentPackageCoins;
	public static int currentUnlockAnimalId;

	// Seconds per level, by episode and level.
	public static float[,] timePerLevel = { { 90f } };
	public static bool ChallengeState;
	public static int ChallengeReward = 100;

	public static bool PlayFirstTime;
	public static bool MoveFirstTime;
	public static bool RunFirstTime;
	public static bool AttackFirstTime;
}
