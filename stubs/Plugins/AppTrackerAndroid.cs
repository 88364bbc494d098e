// Stand-in for the AppTracker video ad plugin: caches and plays no video, raising its events on later frames.
using System;
using UnityEngine;

public static class AppTrackerAndroid
{
	public static event Action<bool> onMediaFinishedEvent;
	public static event Action<string> onModuleLoadedEvent, onModuleClosedEvent, onModuleCachedEvent;
	public static event Action<string, string, bool> onModuleFailedEvent;
	public static int failures;
	public static bool viewCompleted = true;

	public static void loadModuleToCache(string placement)
	{
		Debug.Log("AppTracker caching " + placement);
		Host.NextFrame(() =>
		{
			if (failures > 0)
			{
				failures--;
				if (onModuleFailedEvent != null) onModuleFailedEvent(placement, "no fill", false);
			}
			else if (onModuleCachedEvent != null) onModuleCachedEvent(placement);
		});
	}

	public static void loadModule(string placement)
	{
		Debug.Log("AppTracker video shown " + placement);
		bool completed = viewCompleted;
		Host.NextFrame(() =>
		{
			if (onModuleLoadedEvent != null) onModuleLoadedEvent(placement);
			Host.NextFrame(() =>
			{
				if (onMediaFinishedEvent != null) onMediaFinishedEvent(completed);
				Host.NextFrame(() => { if (onModuleClosedEvent != null) onModuleClosedEvent(placement); });
			});
		});
	}

	internal static void Clear()
	{
		onMediaFinishedEvent = null;
		onModuleLoadedEvent = onModuleClosedEvent = onModuleCachedEvent = null;
		onModuleFailedEvent = null;
		failures = 0;
		viewCompleted = true;
	}
}
