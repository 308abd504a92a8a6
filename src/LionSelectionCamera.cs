/*
 * Moves the camera with iTween toward the viewing position for the vehicle index stored in
 * UserPrefs.currentVehicle. MoveNext and MoveBack step that index within 0 to 2, rebuild the tween
 * arguments, save the choice and tell the store and vehicle menu to refresh. The arguments are
 * reapplied every LateUpdate.
 */
using UnityEngine;
using System.Collections;

public class LionSelectionCamera : MonoBehaviour {
	public Transform[] lionPositions;
	public Transform[] positions;
	private int currentPosition;
	/// <summary>
	/// Holds the iTween MoveTo arguments, and each move replaces it with a new table.
	/// </summary>
	private Hashtable ht = new Hashtable();

	// Use this for initialization
	void Start () {
		currentPosition = UserPrefs.currentVehicle;
		ht.Add("time", 10);
		ht.Add("looktime", 4);
		ht.Add("position", positions[currentPosition]);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void LateUpdate(){
		iTween.MoveTo(this.gameObject, ht);
	}

	void MoveBack(){
		currentPosition--;
		if(currentPosition < 0){
			currentPosition = 0;
		}
		ht = new Hashtable();
		ht.Add("time", 10);
		ht.Add("looktarget", lionPositions[currentPosition].position);
		ht.Add("looktime", 10);
		ht.Add("position", positions[currentPosition]);

		UserPrefs.currentVehicle = currentPosition;
		GameObject.FindGameObjectWithTag("Store").gameObject.SendMessage("buttonActivation");
		GameObject.FindGameObjectWithTag("vehicleMenuPanel").gameObject.SendMessage("UpDateAttributes");
	}

	void MoveNext(){
		currentPosition++;
		// The index is capped at 2, so positions and lionPositions need at least three entries.
		if(currentPosition >= 2){
			currentPosition = 2;
		}
		ht = new Hashtable();
		ht.Add("time", 10);
		ht.Add("looktarget", lionPositions[currentPosition].position);
		ht.Add("looktime", 10);
		ht.Add("position", positions[currentPosition]);

		UserPrefs.currentVehicle = currentPosition;
		GameObject.FindGameObjectWithTag("Store").gameObject.SendMessage("buttonActivation");
		GameObject.FindGameObjectWithTag("vehicleMenuPanel").gameObject.SendMessage("UpDateAttributes");
	}
}
