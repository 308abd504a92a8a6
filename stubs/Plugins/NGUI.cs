// Replacement for the NGUI user interface kit (not available here): the widgets and tweens that the
// scripts call, holding their state. The host's event camera delivers OnClick and OnPress.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UIFilledSprite : UISprite
{
}

public class UISlider : MonoBehaviour
{
	private float rawValue = 1f;

	// NGUI keeps the value within 0..1.
	public float sliderValue
	{
		get { return rawValue; }
		set { rawValue = Mathf.Clamp(value, 0f, 1f); }
	}
}

public class UIPanel : MonoBehaviour
{
	private float rawAlpha = 1f;

	public float alpha
	{
		get { return rawAlpha; }
		set { rawAlpha = Mathf.Clamp(value, 0f, 1f); }
	}
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;

	// A click flips the box, as NGUI's checkbox does.
	void OnClick()
	{
		isChecked = !isChecked;
	}
}

public class TweenAlpha : MonoBehaviour
{
	private float from, to, duration, elapsed;

	// Fades the widget's or panel's alpha to the value over the duration.
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? (TweenAlpha)go.AddComponent(typeof(TweenAlpha));
		tween.from = tween.value;
		tween.to = alpha;
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.enabled = true;
		if (duration <= 0f)
		{
			tween.value = alpha;
			tween.enabled = false;
		}
		return tween;
	}

	private float value
	{
		get { return GetComponent<UIWidget>() != null ? GetComponent<UIWidget>().alpha : GetComponent<UIPanel>().alpha; }
		set
		{
			if (GetComponent<UIWidget>() != null) GetComponent<UIWidget>().alpha = value;
			else GetComponent<UIPanel>().alpha = value;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		value = from + (to - from) * Mathf.Clamp(elapsed / duration, 0f, 1f);
		if (elapsed >= duration) enabled = false;
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}
