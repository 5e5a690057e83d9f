// Stand-in for the ConsoliAds ad SDK (ConsoliAds, RTBScene, CAScene, CALogManager,
// RequestedAdType, RequestState): no ad server can be had. initialize starts the SDK's own use of
// RTBManager; an RTB request is answered on a later frame with a win, or a no-fill once a test sets it.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum RequestedAdType { InterstitialAd, RewardedVideoAd }

public enum RequestState { Idle, Requesting, Completed, Failed }

public class CAScene {
	public int sceneID;
	public RequestedAdType adType;
}

public class ConsoliAds {
	public static ConsoliAds Instance = new ConsoliAds();
	public Dictionary<int, CAScene> sceneList = new Dictionary<int, CAScene>();

	// One interstitial and one rewarded-video placement.
	public void initialize(bool userConsent) {
		var rtb = new RTBManager(2);
		rtb.LoadAdNetworkFromAPI(0, 0, RequestedAdType.InterstitialAd, true, userConsent);
		rtb.LoadAdNetworkFromAPI(1, 1, RequestedAdType.RewardedVideoAd, true, userConsent);
	}

	public void replaceAndLoadRTBAdNetworkInSceneList(RequestedAdType adType, int index, CAScene scene, bool isFirstCall) {
		sceneList[index] = scene;
		Debug.Log("ConsoliAds loads " + adType + " of scene " + scene.sceneID + " at " + index + (isFirstCall ? ", first call" : ""));
	}

	public void UpdateSceneFaildForRTB(RequestedAdType adType, int index) => Debug.Log("ConsoliAds: no fill for " + adType + " at " + index);
}

public class RTBScene {
	public static bool noFill;
	Dictionary<RequestedAdType, RequestState> states = new Dictionary<RequestedAdType, RequestState>();
	public event Action<RequestedAdType, int, CAScene, bool> onGetRTBInterstitialSuccess, onGetRTBRewardedVideoSuccess;
	public event Action<RequestedAdType, int> onGetRTBInterstitialFail, onGetRTBRewardedVideoFail;

	public RequestState GetSceneState(RequestedAdType adType) => states.TryGetValue(adType, out var s) ? s : RequestState.Idle;

	public void getRTBAdNetwork(int sceneIndex, int sceneID, RequestedAdType adType, bool isFirstCall, bool userConsent) {
		states[adType] = RequestState.Requesting;
		Engine.After(0, () => {
			bool interstitial = adType == RequestedAdType.InterstitialAd;
			states[adType] = noFill ? RequestState.Failed : RequestState.Completed;
			if (noFill) (interstitial ? onGetRTBInterstitialFail : onGetRTBRewardedVideoFail)?.Invoke(adType, sceneIndex);
			else (interstitial ? onGetRTBInterstitialSuccess : onGetRTBRewardedVideoSuccess)?.Invoke(adType, sceneIndex, new CAScene { sceneID = sceneID, adType = adType }, isFirstCall);
		});
	}
}

public class CALogManager {
	public static CALogManager Instance = new CALogManager();
	public void Log(string message) => Debug.Log(message);
}
