using UnityEngine;

/// <summary>
/// Day and night take turns, each lasting phaseDuration seconds.
/// </summary>
public class DayNightController : MonoBehaviour
{
	public enum Phase
	{
		DAY,
		NIGHT
	}

	public Phase currentPhase = Phase.DAY;
	public float phaseDuration = 120f;

	private float phaseTime;

	void Update()
	{
		phaseTime += Time.deltaTime;
		if (phaseTime >= phaseDuration)
		{
			phaseTime -= phaseDuration;
			currentPhase = currentPhase == Phase.DAY ? Phase.NIGHT : Phase.DAY;
		}
	}
}
