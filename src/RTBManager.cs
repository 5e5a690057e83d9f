/*
 * Keeps one RTB scene per placement index and, when a scene is free for the requested ad type,
 * asks it for an RTB ad network and wires its success and fail events back into ConsoliAds.
 * Success goes through OnFetchCompletedWithNewScene, which swaps the new scene in and loads it.
 */
using UnityEngine;

public class RTBManager{

	/// <summary>
	/// Every slot is filled in the constructor, so a valid index never yields null.
	/// </summary>
	private RTBScene[] sceneList;

	public RTBManager(int size){
		this.sceneList = new RTBScene[size];
		for (int i = 0; i < size; i++) {
			this.sceneList [i] = new RTBScene ();
		}
	}		


	public void LoadAdNetworkFromAPI(int sceneIndex, int sceneID, RequestedAdType requestedAdType, bool isFirstCall, bool userConsent){

		// sceneIndex must be below the constructor's size, or this throws.
		RTBScene rTBScene = this.sceneList [sceneIndex];
		// Any state not listed here falls through, and the call does nothing.
		switch (rTBScene.GetSceneState (requestedAdType)) {
			case RequestState.Idle:
				case RequestState.Completed:
				case RequestState.Failed:
				if (requestedAdType == RequestedAdType.InterstitialAd) {
					rTBScene.getRTBAdNetwork (sceneIndex, sceneID, requestedAdType, isFirstCall, userConsent);
					// A winning network is passed on with its ad type and placement index so
					// ConsoliAds can swap it in and load it.
					rTBScene.onGetRTBInterstitialSuccess -= OnFetchCompletedWithNewScene;
					// Removing before adding leaves exactly one subscription, so repeated calls
					// don't fire the handler more than once.
					rTBScene.onGetRTBInterstitialSuccess += OnFetchCompletedWithNewScene;
					rTBScene.onGetRTBInterstitialFail -= ConsoliAds.Instance.UpdateSceneFaildForRTB;
					rTBScene.onGetRTBInterstitialFail += ConsoliAds.Instance.UpdateSceneFaildForRTB; 
				} else {
					rTBScene.getRTBAdNetwork (sceneIndex, sceneID, requestedAdType, isFirstCall, userConsent);
					rTBScene.onGetRTBRewardedVideoSuccess -= OnFetchCompletedWithNewScene;
					rTBScene.onGetRTBRewardedVideoSuccess += OnFetchCompletedWithNewScene;
					rTBScene.onGetRTBRewardedVideoFail -= ConsoliAds.Instance.UpdateSceneFaildForRTB;
					rTBScene.onGetRTBRewardedVideoFail += ConsoliAds.Instance.UpdateSceneFaildForRTB;
				}
				break;
		}
	}

	void OnFetchCompletedWithNewScene(RequestedAdType adtype,int index, CAScene NewScene,bool isFirstCallFromAPI){
		CALogManager.Instance.Log("RTBNetworkResponseInterface OnFetchCompletedWithNewScene");
		ConsoliAds.Instance.replaceAndLoadRTBAdNetworkInSceneList (adtype, index, NewScene,isFirstCallFromAPI);
	}
	}
