using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of the scripts, driven as the example drives them: its scenes, its commands, the engine
// stand-in's frames. Each test starts from a cleared scene and cleared PlayerPrefs.
public class JobTests {
	public JobTests() {
		PlayerPrefs.DeleteAll();
		Engine.Host = Program.Build;
		// An empty scene name makes Build create nothing, while Load still clears Objects,
		// Routines, EachFrame and the timers.
		Engine.Load("");
		// Said is cleared after the load so that the assertions see only this test's lines.
		Engine.Said.Clear();
		Engine.Quit = false;
		MainUtill.PlayBuySound = false;
		moveTowards.startWalk = false;
		RTBScene.noFill = false;
		ConsoliAds.Instance = new ConsoliAds();
	}

	/// <summary>
	/// Unlike Program.Named, a missing name throws InvalidOperationException and fails the test.
	/// </summary>
	static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

	static T Get<T>(string name) => Find(name).GetComponent<T>();

	static void Do(params string[] lines) {
		foreach (var line in lines) Program.Do(line);
	}

	[Fact]
	public void FirstRunWritesAbsentKeysAsZeroKeepsSavedOnesAndSetsV0L() {
		// These values are saved before the menu loads: Mission 4 must survive, and V0L 0 must
		// become 1.
		PlayerPrefs.SetInt("Mission", 4);
		PlayerPrefs.SetInt("V0L", 0);
		Engine.Load("Menu");
		Engine.Run(0.1f);
		foreach (var key in new[] { "Control", "Sound", "VS", "MS", "ML", "V1L", "V2L", "V3L", "V4L", "V5L", "V6L", "PlayerCoins" })
			Assert.True(PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == 0, key);
		Assert.Equal(4, PlayerPrefs.GetInt("Mission"));
		Assert.Equal(1, PlayerPrefs.GetInt("V0L"));
	}

	[Fact]
	public void ClickPlaysTheClickAndTheBuyFlagPlaysTheBuySoundOnce() {
		Engine.Load("Menu");
		Do("click Menu OnBtnClickSound");
		Assert.Equal("Audio plays click", Engine.Said.Last());
		MainUtill.PlayBuySound = true;
		Engine.Run(0.1f);
		Assert.False(MainUtill.PlayBuySound);
		// 0.1 s is six frames (0.1 / (1/64) ≈ 6.4, rounded), yet the buy sound must play once and
		// its flag must be cleared.
		Assert.Single(Engine.Said, "Audio plays buy");
	}

	[Fact]
	public void MenuShowsDialogsTogglesObjectsAndYesQuits() {
		Engine.Load("Menu");
		Do("click Menu OnClickExit", "click Menu OnClickSetting", "click Menu DisableGameObject Coins");
		Assert.True(Find("Exit").activeSelf && Find("Setting").activeSelf);
		Assert.False(Find("Coins").activeSelf);
		Do("click Menu EnableGameObject Coins", "click Menu OnClickYes");
		Assert.True(Find("Coins").activeSelf);
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void StorePagesOpenFromTheMenuAndThePanel() {
		Engine.Load("Menu");
		Do("click Menu OnClickMoreGames", "click Menu OnClickRatesUs", "click MainPanel OnClickMoreGames", "click MainPanel OnClickRatesUs");
		var pages = new[] { "opens https://play.google.com/store/apps/developer?id=Sample+Studio", "opens market://details?id=com.samplestudio.offroadtourcoachbussimulator" };
		Assert.Equal(pages.Concat(pages), Engine.Said.Where(s => s.StartsWith("opens")));
	}

	[Fact]
	public void ShownPanelResetsTimeScaleFadesOutTheBlackScreenAndStartsAds() {
		// Time.timeScale is a shared static, so it is set away from 1 to show that loading the
		// menu restores it.
		Time.timeScale = 0.5f;
		Engine.Load("Menu");
		Assert.Equal(1, Time.timeScale);
		// The fade must leave the black screen shown at 0.2 s and hidden with alpha 0 by 0.3 s.
		Engine.Run(0.2f);
		Assert.True(Find("BlackScreen").activeSelf);
		Engine.Run(0.1f);
		Assert.False(Find("BlackScreen").activeSelf);
		Assert.Equal(0, Get<Graphic>("BlackScreen").alpha);
		Assert.Equal(new[] { "V1L", "0" }, Engine.Said.Take(2));
	}

	[Fact]
	public void PanelNextAndBackShowTheirPanelAtOnceAndHideTheCurrentOneLater() {
		foreach (var (click, target) in new[] { ("OnClickNext", "LevelPanel"), ("OnClickBack", "Garage") }) {
			Engine.Load("Menu");
			// Half a second lets the opening fade finish before the click.
			Engine.Run(0.5f);
			Do("click MainPanel " + click);
			// The target panel and the black screen show at once, while MainPanel is hidden only
			// on a later frame within 0.15 s.
			Assert.True(Find("BlackScreen").activeSelf && Find(target).activeSelf && Find("MainPanel").activeSelf);
			Engine.Run(0.15f);
			Assert.False(Find("MainPanel").activeSelf);
		}
		// After the second pass's 0.15 s, the black screen's alpha is expected to be mid-fade,
		// between 0.5 and 0.7.
		Assert.InRange(Get<Graphic>("BlackScreen").alpha, 0.5f, 0.7f);
	}

	[Fact]
	public void LevelScreenShowsCoinsAndLocksTheButtonsAboveTheSavedMission() {
		PlayerPrefs.SetInt("PlayerCoins", 250);
		PlayerPrefs.SetInt("Mission", 3);
		Engine.Load("Menu");
		Do("click MainPanel OnClickNext");
		Assert.Equal("250", Get<Text>("Coins").text);
		Engine.Run(0.1f);
		// At 0.1 s the button scale is still tweening and Button19 is not yet disabled; by 0.5 s
		// the scale is 1.
		Assert.True(Find("Button0").transform.localScale.x < 1);
		Assert.True(Get<Button>("Button19").enabled);
		Engine.Run(0.4f);
		Assert.Equal(1, Find("Button0").transform.localScale.x);
		Assert.All(Enumerable.Range(0, 20), i => {
			// With Mission 3, buttons 0 to 3 stay enabled and unlocked, and buttons 4 to 19 are
			// disabled and show their Lock.
			Assert.Equal(i <= 3, Get<Button>("Button" + i).enabled);
			Assert.Equal(i > 3, Find("Button" + i + "Lock").activeSelf);
		});
	}

	[Fact]
	public void LevelScreenTurnsPagesAndSwitchesPanels() {
		Engine.Load("Menu");
		Do("click MainPanel OnClickNext");
		Engine.Run(0.5f);
		Do("click LevelPanel OnClickRight");
		Engine.Run(0.3f);
		Assert.True(Find("Panel2").activeSelf && !Find("Panel1").activeSelf);
		// Turning right leaves the first page's buttons at scale 0 and the second page's at 1;
		// turning left swaps these.
		Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(i < 10 ? 0 : 1, Find("Button" + i).transform.localScale.x));
		Do("click LevelPanel OnClickLeft");
		Engine.Run(0.3f);
		Assert.True(Find("Panel1").activeSelf && !Find("Panel2").activeSelf);
		Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(i < 10 ? 1 : 0, Find("Button" + i).transform.localScale.x));
		Do("click LevelPanel OnClickBack");
		// Back and Next take effect with no frames run.
		Assert.True(Find("MainPanel").activeSelf && Find("BlackScreen").activeSelf && !Find("LevelPanel").activeSelf);
		Do("click LevelPanel OnClickNext");
		Assert.True(Find("Garage").activeSelf);
	}

	[Fact]
	public void PlayingAMissionSavesItAndLoadsDayTimeAndOtherStringsDoNothing() {
		Engine.Load("Menu");
		// 20 must do nothing: no MS key is written and Loading stays hidden.
		Do("click LevelPanel OnClickPlayMission 20");
		Assert.False(PlayerPrefs.HasKey("MS") || Find("Loading").activeSelf);
		Do("click LevelPanel OnClickPlayMission 3");
		Assert.Equal(3, PlayerPrefs.GetInt("MS"));
		Assert.Equal(new[] { "Loading shown", "scene DayTime loaded" }, Engine.Said.TakeLast(2));
		// GameObject.Find sees only active objects, so this checks that DayTime's Bus is live
		// after the load.
		Assert.NotNull(GameObject.Find("Bus"));
	}

	[Fact]
	public void StopIsPlacedAndPassengersWalkOntoTheBus() {
		Engine.Load("DayTime");
		Engine.Run(0.1f);
		Assert.Equal(new Vector3(10, 0, 20), Find("Stop(Clone)").transform.position);
		Get<LevelHandler>("BusStop").MovePassangers();
		Assert.False(Find("Stop(Clone)").activeSelf);
		Engine.Run(1);
		// At speed 2 for 1 s, Passenger1 covers at most 2 of the about 24.4 units from (14, 0, 20)
		// to the bus at the origin, which puts x near 12.85 if it walks the whole second.
		Assert.InRange(Find("Passenger1").transform.position.x, 1, 13);
		Engine.Run(15);
		// 16 s at speed 2 gives 32 units, more than 24.4, and MoveTowards returns the target
		// exactly once it is within one step.
		Assert.Equal(Find("Bus").transform.position, Find("Passenger1").transform.position);
	}

	[Fact]
	public void ParkingOnAllCornersFor3sStopsTheBusOpensTheDoorsAndMovesPassengersFor15s() {
		Engine.Load("DayTime");
		Engine.Run(0.1f);
		Do("enter Passenger1 Bus", "enter Bus FL", "enter Bus FR", "enter Bus RL", "enter Bus RR");
		Assert.False(Find("Passenger1").activeSelf);
		var bus = Get<RCC_CarControllerV3>("Bus");
		var parking = Get<ParkingStop>("Bus");
		// 2.9 s is 186 frames and 0.2 s is 13 more, 3.11 s in all, which brackets the 3 s hold of
		// all four corners.
		Engine.Run(2.9f);
		Assert.True(bus.canControl);
		Engine.Run(0.2f);
		Assert.False(bus.canControl);
		Assert.True(Get<Animator>("Doors").GetBool("OpenDoor"));
		Assert.True(Get<Passanger>("Passenger2").movePassanger);
		Assert.False(parking.FL || parking.FR || parking.RL || parking.RR);
		// 3.11 + 14.8 s reaches 17.91 s, still short of 3 + 15 = 18 s; the next 0.3 s passes it
		// and gives control back.
		Engine.Run(14.8f);
		Assert.False(bus.canControl);
		Engine.Run(0.3f);
		Assert.True(bus.canControl);
		Assert.False(Get<Animator>("Doors").GetBool("OpenDoor"));
	}

	[Fact]
	public void LeavingACornerWithinThe3sCancelsParking() {
		Engine.Load("DayTime");
		Engine.Run(0.1f);
		Do("enter Bus FL", "enter Bus FR", "enter Bus RL", "enter Bus RR", "enter Bus Passenger1");
		Engine.Run(1);
		// Leaving a corner 1 s in, within the 3 s hold, must cancel parking; the 3 s that follow
		// run past the original deadline.
		Do("exit Bus FL");
		Engine.Run(3);
		Assert.True(Get<RCC_CarControllerV3>("Bus").canControl);
		Assert.False(Get<Animator>("Doors").GetBool("OpenDoor"));
	}

	[Fact]
	public void ManHitByThePlayerCriesAndIsMovedAwayAndOtherContactsDoNothing() {
		Engine.Load("DayTime");
		// A trailer contact must change nothing; a contact with the bus, tagged Player, plays one
		// of Man's two clips and moves him to 50000 on each axis.
		Do("hit Man Trailer");
		Assert.Equal(new Vector3(30, 0, 5), Find("Man").transform.position);
		Assert.DoesNotContain(Engine.Said, s => s.StartsWith("Man plays"));
		Do("hit Man Bus");
		Assert.Matches("^Man plays (ouch|scream)$", Engine.Said.Last());
		Assert.Equal(new Vector3(50000, 50000, 50000), Find("Man").transform.position);
	}

	[Fact]
	public void MinimapFollowsTheBusOnXAndZAfterHalfASecond() {
		Engine.Load("DayTime");
		Do("move Bus 5 0 7");
		Engine.Run(0.4f);
		Assert.Equal(new Vector3(0, 100, 0), Find("MiniMap").transform.position);
		Engine.Run(0.2f);
		// The minimap follows the bus on x and z but keeps its height of 100, and only after 0.5
		// s.
		Assert.Equal(new Vector3(5, 100, 7), Find("MiniMap").transform.position);
	}

	[Fact]
	public void ParkingMarkerScrollsAndATrailerStartsAndStopsItsTimer() {
		Engine.Load("DayTime");
		Engine.Run(1);
		// The expected offset is read from Time.time, which carries over from earlier tests.
		Assert.Equal(Time.time * 0.5f, Get<Renderer>("ParkingPoint").material.mainTextureOffset.y);
		Do("enter Trailer ParkingPoint");
		// ParkingTime is matched by name, so it must have been started by method name.
		Assert.Contains(Engine.Routines, r => r.name == "ParkingTime");
		Do("exit Trailer ParkingPoint");
		Assert.DoesNotContain(Engine.Routines, r => r.name == "ParkingTime");
	}

	[Fact]
	public void AdsInitialisationRequestsBothPlacementsAndTheWinsReachConsoliAdsOnALaterFrame() {
		Engine.Load("Menu");
		// Requests made during the first frame schedule their answers with Engine.After(0). Timers
		// run at the start of each frame, so the answers arrive in the second frame.
		Engine.Run(Engine.Dt);
		Assert.Empty(ConsoliAds.Instance.sceneList);
		Engine.Run(Engine.Dt);
		Assert.Equal(RequestedAdType.InterstitialAd, ConsoliAds.Instance.sceneList[0].adType);
		Assert.Equal(RequestedAdType.RewardedVideoAd, ConsoliAds.Instance.sceneList[1].adType);
		Assert.Equal(2, Engine.Said.Count(s => s == "RTBNetworkResponseInterface OnFetchCompletedWithNewScene"));
	}

	[Fact]
	public void RequestingPlacementIsLeftAloneAndACompletedOneAsksAgain() {
		var rtb = new RTBManager(1);
		rtb.LoadAdNetworkFromAPI(0, 7, RequestedAdType.InterstitialAd, true, true);
		// The second request comes while the first is still Requesting and must be ignored, so
		// only scene 7 loads; once the first has completed, request 9 replaces it.
		rtb.LoadAdNetworkFromAPI(0, 8, RequestedAdType.InterstitialAd, false, true);
		Engine.Run(Engine.Dt);
		Assert.Single(Engine.Said, s => s.StartsWith("ConsoliAds loads"));
		Assert.Equal(7, ConsoliAds.Instance.sceneList[0].sceneID);
		rtb.LoadAdNetworkFromAPI(0, 9, RequestedAdType.InterstitialAd, false, true);
		Engine.Run(Engine.Dt);
		Assert.Equal(9, ConsoliAds.Instance.sceneList[0].sceneID);
		Assert.Equal(2, Engine.Said.Count(s => s.StartsWith("ConsoliAds loads")));
	}

	[Fact]
	public void NoFillReachesConsoliAdsAndAFailedPlacementAsksAgain() {
		RTBScene.noFill = true;
		var rtb = new RTBManager(1);
		rtb.LoadAdNetworkFromAPI(0, 7, RequestedAdType.RewardedVideoAd, true, true);
		Engine.Run(Engine.Dt);
		// A failed placement must send again, so the no-fill is reported twice before the filled
		// request 9 lands.
		rtb.LoadAdNetworkFromAPI(0, 8, RequestedAdType.RewardedVideoAd, false, true);
		Engine.Run(Engine.Dt);
		Assert.Equal(2, Engine.Said.Count(s => s == "ConsoliAds: no fill for RewardedVideoAd at 0"));
		RTBScene.noFill = false;
		rtb.LoadAdNetworkFromAPI(0, 9, RequestedAdType.RewardedVideoAd, false, true);
		Engine.Run(Engine.Dt);
		Assert.Equal(9, ConsoliAds.Instance.sceneList[0].sceneID);
	}
}
