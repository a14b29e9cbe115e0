// Stand-in for the analytics plugin (GoogleAnalytics, GALevel): Add queues a hit, Dispatch prints
// the queued hits and clears them. Nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public class GALevel
{
	public string Level;
}

public class GoogleAnalytics
{
	public static GoogleAnalytics instance = new GoogleAnalytics();

	readonly List<GALevel> hits = new List<GALevel>();

	public void Add(GALevel hit) => hits.Add(hit);

	public void Dispatch()
	{
		foreach (GALevel hit in hits) Debug.Log($"[analytics] level {hit.Level}");
		hits.Clear();
	}
}
