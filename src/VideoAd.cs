/*
 * Manages a rewarded video through two paths: AppTrackerAndroid events for a cached "video"
 * module, and Unity Ads through PlayUnityVideoAd. Start skips all setup once a DoneWatching pref
 * exists; otherwise it subscribes the handlers and starts caching. ShowVideo and the cache event
 * can arrive in either order, and the video loads once it is cached, requested and show is still
 * true. A finished view is reported to GUIEvents, stored in prefs, and ends the subscriptions.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class VideoAd : MonoBehaviour {
	
	public bool show = true;

	public bool videoRequested=false;
	public bool cached=false;
	public bool loaded=false;
	public bool watched=false;
	public bool watching=false;
	public bool failed=false;

	public static VideoAd instance;

	void Start () {
		instance = this;
		watched = PlayerPrefs.HasKey("DoneWatching");
		// True exactly when DoneWatching exists. In that case any Restarting key is cleared and
		// the ad is turned off for this scene.
		if(watched || (( PlayerPrefs.HasKey("Restarting") && watched))){
			PlayerPrefs.DeleteKey("Restarting");
			videoRequested = true;
			show = false;
			return;
		}
		AppTrackerAndroid.onMediaFinishedEvent += onMediaFinished;
		AppTrackerAndroid.onModuleLoadedEvent += onModuleLoaded;
		AppTrackerAndroid.onModuleClosedEvent += onModuleClosed;
		AppTrackerAndroid.onModuleFailedEvent += onModuleFailed;
		AppTrackerAndroid.onModuleCachedEvent += onModuleCached;
		AppTrackerAndroid.loadModuleToCache("video");
	}
	public void ShowVideo(){
		// If the video is not cached yet, setting videoRequested lets onModuleCached start it
		// later.
		if(cached && show)
			AppTrackerAndroid.loadModule("video");
		videoRequested = true;
	}
	void onModuleClosed (string obj)
	{
		watched=true;
	}
	void onModuleCached (string obj)
	{
		cached = true;
		if(videoRequested && show){
			AppTrackerAndroid.loadModule("video");
			watching=true;
		}
	}
	void onModuleFailed (string placement, string error, bool cached)
	{
		// A failed load restarts caching.
		AppTrackerAndroid.loadModuleToCache("video"); 
	}
	void onModuleLoaded (string obj)
	{
		loaded = true;
	}
	void onMediaFinished(bool viewCompleted){
		if(viewCompleted){
			GUIEvents.instance.WatchVideoCompleted();
			// Stores the current level index, although Start checks only whether the key exists.
			PlayerPrefs.SetInt("DoneWatching", Application.loadedLevel);
		}else{
			GUIEvents.instance.WatchVideoCanceled();
		}
		// Unsubscribing after the first finish means later module events are ignored.
		AppTrackerAndroid.onMediaFinishedEvent -= onMediaFinished;
		AppTrackerAndroid.onModuleLoadedEvent -= onModuleLoaded;
		AppTrackerAndroid.onModuleClosedEvent -= onModuleClosed;
		AppTrackerAndroid.onModuleFailedEvent -= onModuleFailed;
		AppTrackerAndroid.onModuleCachedEvent -= onModuleCached;
	}
	public bool PlayUnityVideoAd () {
		if (Advertisement.isReady()) {
			var resultBool = true;
			var options  = new ShowOptions {
				resultCallback = result => {
					switch(result)
					{
					case ShowResult.Finished:
						resultBool = true;
						watched = true;
						GUIEvents.instance.WatchVideoCompleted();
						break;
					case ShowResult.Skipped:
						resultBool = false;
						failed = true;
						GUIEvents.instance.WatchVideoCanceled();
						break;
					case ShowResult.Failed:
						resultBool = false;
						failed = true;
						GUIEvents.instance.WatchVideoCanceled();
						break;
					}
				}
			};
			Advertisement.Show(null, options);
			return resultBool;
		} else {
			return false;
		}
	}
}
