/*
 * Shows the ad-removal hint and its background on start, or hides both and clears the text when
 * UserPrefs.isIgnoreAds is set.
 */
using UnityEngine;

public class LoadingMenuAdLabel : MonoBehaviour
{
	public UILabel AdText;
	public GameObject labelBG;

    void Start()
    {
		if(UserPrefs.isIgnoreAds)
		{
			labelBG.SetActive (false);
			AdText.text = string.Empty;
			return;
		}

		labelBG.SetActive (true);
		AdText.text = "Any Purchase will remove ads";
    }

    void Update()
    {

    }
}
