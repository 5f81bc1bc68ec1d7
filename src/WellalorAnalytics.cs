/*
 * Reports named events with a Hashtable of parameters by writing one log line; GameAnalyticsEvents
 * wraps the end-of-race distance and points reports.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public static class WellalorAnalytics {
	// Stands for the analytics service: the event goes to the log.
	public static void Report(string eventName, Hashtable parameters) {
		// Hashtable order is not fixed, so several parameters may appear in any order; a points
		// report of 1510 logs "Analytics Final Points: points=1510".
		Debug.Log("Analytics " + eventName + ": " + string.Join(", ", parameters.Keys.Cast<object>().Select(key => key + "=" + parameters[key])));
	}
}

public static class GameAnalyticsEvents {
	public static void ReportFinalDistance(int distance) {
		WellalorAnalytics.Report("Final Distance", new Hashtable { { "distance", distance } });
	}

	public static void ReportFinalPoints(int points) {
		WellalorAnalytics.Report("Final Points", new Hashtable { { "points", points } });
	}
}
