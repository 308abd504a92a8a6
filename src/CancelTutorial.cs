using UnityEngine;

/// <summary>
/// On the tutorial's close button: at level 0, closing the tutorial brings up the swipe hint,
/// which leads to the quest panel.
/// </summary>
public class CancelTutorial : MonoBehaviour
{
	private GameObject swipeUI;

	public void setQuestPanel(GameObject swipeHint)
	{
		swipeUI = swipeHint;
	}

	void OnClick()
	{
		if (swipeUI != null)
		{
			DestroySwipeUI hint = swipeUI.GetComponent<DestroySwipeUI>();
			hint.setQuestPanel(GameObject.FindGameObjectWithTag("QuestPanel"));
			hint.showSwipeUI();
		}
	}
}
