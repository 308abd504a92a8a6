// Stand-in for the GameAnalytics service (analytics can't be reached here): each event is recorded
// and printed, and goes nowhere else.
using System.Collections.Generic;
using UnityEngine;

public class GA
{
	public static GA_API API = new GA_API();

	/// <summary>Every event sent, in order.</summary>
	public static List<string> Events = new List<string>();

	internal static void Record(string line)
	{
		Events.Add(line);
		Debug.Log("[analytics] " + line);
	}
}

public class GA_API
{
	public GA_Design Design = new GA_Design();
	public GA_Business Business = new GA_Business();
	public GA_Error Error = new GA_Error();
}

public class GA_Design
{
	public void NewEvent(string eventName) { GA.Record("design " + eventName); }
}

public class GA_Business
{
	public void NewEvent(string eventName, string currency, int amount) { GA.Record("business " + eventName + " " + amount + " " + currency); }
}

public class GA_Error
{
	public enum SeverityType { critical, error, warning, info, debug }

	public void NewEvent(SeverityType severity, string message) { GA.Record("error " + severity + " " + message); }
}
