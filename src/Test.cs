/*
 * Records a start time on the first Update and, while isLerp is set, computes a speed easing from
 * 1 to 0 over 6 seconds on each physics step.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	private float lerpStartingTime,timeToReduceSpeed = 6f;
	private bool isLerp,check;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!check)
		{
			check = true;
			lerpStartingTime = Time.time;
		}
	}

	void FixedUpdate()
	{
		if(isLerp)
		{
			lerpCalculate();
		}
	}

	private float lerpCalculate()
	{
		float timeSinceLerpStarted = Time.time - lerpStartingTime;
		float percentageComplete = timeSinceLerpStarted / timeToReduceSpeed;
		float newSpeed = Mathf.Lerp (1,0,percentageComplete);

		// At 3 s the value is 0.5; once 6 s have passed it returns to 1.
		if(percentageComplete >= 1)
		{
			newSpeed = 1;
		}

		return newSpeed;
	}
}
