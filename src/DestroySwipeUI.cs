/*
 * At experience level zero, the hint registers with the tutorial and stays hidden until
 * showSwipeUI reveals it two seconds later. At any other level it is destroyed.
 */
using UnityEngine;

public class DestroySwipeUI : MonoBehaviour {
	private GameObject questPanel;
	// Use this for initialization
	void Start () {
		if (ExperienceManager.currentExpLevel != 0) {
			Destroy(this.gameObject);
		} else {
			GameObject.FindGameObjectWithTag("Tutorial").GetComponentInChildren<CancelTutorial>().setQuestPanel(this.gameObject);
		}
		this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		// questPanel must have been set through setQuestPanel before a click.
		questPanel.GetComponent<QuestPanelCalloutController>().showCallout();
		Destroy(GameObject.FindGameObjectWithTag("SwipeUI"));
	}

	public void setQuestPanel(GameObject panel){
		questPanel = panel;
	}

	public void showSwipeUI(){
		Invoke("show", 2);
	}

	void show(){
		gameObject.SetActive(true);
	}
}
