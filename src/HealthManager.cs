/*
 * Lowers, refills and hides the UISlider health bars found under enemy objects, and destroys
 * enemies. Start sets the attack bases and per-type health from the Constants kill flags and must
 * run before reduceHealth. reduceHealth chooses the damage by enemy tag, by player versus support
 * attacker, and for type 3 by name, then subtracts it from the slider.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour {

	private UISlider enemyHealthBar;
	/// <summary>
	/// Keeps its value between calls, so if no branch below matches, the previous amount is
	/// subtracted again.
	/// </summary>
	private float barXScale;
	private float playerBaseAttack;
	private float supportBaseAttack;
	private float type1AnimalHealth;
	private float type2AnimalHealth;
	private float ratHealthDecrease;
	private float hareHealthDecrease;
	private float sheepHealthDecrease;



	// Use this for initialization
	void Start () {
		playerBaseAttack = 12f;
		supportBaseAttack = 5f;

		// Unkillable types get far larger health or far smaller decreases, so hits barely move the
		// bar.
		if (Constants.isType1Killable == true) {
			type1AnimalHealth = 150f;
		} else {
			type1AnimalHealth = 1550f;
		}

		if (Constants.isType2Killable == true) {
			type2AnimalHealth = 100f;
		} else {
			type2AnimalHealth = 15000f;
		}

		if (Constants.isType3Killable == true) {
			ratHealthDecrease = 0.99f;
			hareHealthDecrease = 0.99f;
			sheepHealthDecrease = 0.51f;
		} else {
			ratHealthDecrease = 0.0001f;
			hareHealthDecrease = 0.0005f;
			sheepHealthDecrease = 0.000001f;
		}
	}
	
	public void reduceHealth (GameObject enemy, int attackFrom, int supportChildID) {
		// No damage is applied once the bar is at or below 0.02.
		if (enemy.GetComponentInChildren<UISlider> () != null && enemy.GetComponentInChildren<UISlider> ().sliderValue > 0.02f) {
			enemyHealthBar = enemy.GetComponentInChildren<UISlider> ();

			if (enemy.CompareTag ("Type1Animal")) {
				if (attackFrom == 0) {
					// Damage is attack divided by health: with type 1 killable (150),
					// AttackBarCounter 0 and exp level 0, each hit removes 12 / 150 = 0.08 of the
					// bar.
					barXScale = 1f / (type1AnimalHealth / (playerBaseAttack + UserPrefs.AttackBarCounter * 1 + PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel")));
				} else if (supportChildID == 1) {
					barXScale = 1f / (type1AnimalHealth / (supportBaseAttack + UserPrefs.Family1Counter));
				} else if (supportChildID == 2) {
					barXScale = 1f / (type1AnimalHealth / (supportBaseAttack + UserPrefs.Family2Counter));
				}
			} else if (enemy.CompareTag ("Type2Animal")) {
				if (attackFrom == 0) {
					// Early on (quest and level both at most 2) each attack upgrade counts 25
					// times: a killable type 2 with counter 1 and level 0 loses 37 / 100 = 0.37
					// per hit.
					if(ExperienceManager.currentQuest <= 2 && ExperienceManager.currentExpLevel <= 2){
						barXScale = 1f / (type2AnimalHealth / (playerBaseAttack + UserPrefs.AttackBarCounter * 25 + PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel")));
					}else{
						barXScale = 1f / (type2AnimalHealth / (playerBaseAttack + UserPrefs.AttackBarCounter * 1 + PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel")));
					}
				} else if (supportChildID == 1) {
					barXScale = 1f / (type2AnimalHealth / (supportBaseAttack + UserPrefs.Family1Counter));
				} else if (supportChildID == 2) {
					barXScale = 1f / (type2AnimalHealth / (supportBaseAttack + UserPrefs.Family2Counter));
				}
			} else if (enemy.CompareTag ("Type3Animal")) {
				if (attackFrom == 0) {
					if (enemy.name.Contains ("Rat")) {
							barXScale = ratHealthDecrease;
					} else if (enemy.name.Contains ("Hare")) {
							barXScale = hareHealthDecrease;
					} else if (enemy.name.Contains ("Sheep")) {
							barXScale = sheepHealthDecrease;
					}
				} else {
						if (enemy.name.Contains ("Rat")) {
							barXScale = ratHealthDecrease / 2f;
						} else if (enemy.name.Contains ("Hare")) {
							barXScale = hareHealthDecrease / 2f;
						} else if (enemy.name.Contains ("Sheep")) {
							barXScale = sheepHealthDecrease / 2f;
						}
				}
			}
			enemyHealthBar.sliderValue -= barXScale;
		}
	}

	public void regenerateHealth (GameObject enemy, int regenerateMode) {
		enemyHealthBar = enemy.GetComponentInChildren<UISlider>();
		if (regenerateMode == 0) {
			// Scaled by Time.deltaTime, so mode 0 adds 0.05 of the bar per second and mode 1 a
			// tenth of that.
			enemyHealthBar.sliderValue += Time.deltaTime * 0.05f;
		}else if (regenerateMode == 1) {
			enemyHealthBar.sliderValue += Time.deltaTime * 0.005f;
		}
	}

	public void killenemy (GameObject enemy) {
		Object.Destroy(enemy);
	}

	public void hideHealthBar (Transform enemy) {
		GameObject healthBar = null;
		// Needs a direct child with HealthBar in its name that has a UIPanel; if several match,
		// the last one in child order is hidden.
		foreach (Transform child in enemy) {
			if(child.name.Contains("HealthBar")){
				healthBar = child.gameObject;
			}
		}
		healthBar.GetComponent<UIPanel> ().alpha = 0;
	}
}
