/*
 * Checks what the menu shows as the store's results arrive, using FlightTest's StartMission and
 * Text plus helpers from EngineTest. Purchases and balances go through BrilaNia.Billing, and each
 * test asserts both the stored result and every UI element that reacts to it. Edition picks the
 * build type before the menu opens; in the hours test it is set again after StartEngine, before
 * Launch, so the restarted run uses the same edition. StorePays comes before the purchase clicks
 * that are expected to complete.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>What the menu shows of the store: restore, purchases' listeners, hours, fuel, offers, editions (jobs 8, 9).</summary>
	public class StoreOutcomesTests : FlightTest
	{
		/// <summary>
		/// The click result is returned rather than asserted, so a test can assert that a hidden
		/// control cannot be clicked.
		/// </summary>
		static bool Click(string path) { return EngineHost.Click(EngineHost.Find(path)); }
		static float Currency(TGInAppsCurrencyName currency) { return BrilaNia.Billing.GetCurrencyAmount(currency); }

		[Fact]
		public void ARestoreFindsNothingToRestore()
		{
			OpenMenu();
			Assert.True(Click("Canvas/Options"));
			Assert.True(Click("Canvas/WINDOW_OPTIONS/Restore"));
			Assert.Contains("Log: Transactions restored.", EngineHost.Log);
			Assert.False(BrilaNia.Billing.IsPurchased("packall"));
			Assert.False(BrilaNia.Billing.IsPurchased("unlockmissions"));
			Assert.True(Shown("Canvas/Store/unlockmissions/BuyNow"));
			AssertNoErrors();
		}

		[Fact]
		public void ACompletedPurchaseReachesEachListenerTheMenuHolds()
		{
			OpenMenu();
			// After this, the purchase clicks below complete, as the IsPurchased checks show.
			StorePays();
			Assert.True(Click("Canvas/Families/b747"));
			EngineHost.RunFrames(5);
			Assert.Equal("Buy All Boeing 747", Text("Canvas/FlyNow/PriceHeader"));
			Assert.Equal("$9.99", Text("Canvas/FlyNow/Price"));
			// For a family not yet owned, FlyNow buys it instead of flying.
			Assert.True(Click("Canvas/FlyNow"));
			Assert.True(BrilaNia.Billing.IsPurchased("b747"));
			Assert.Equal("All Boeing 747 Family\nis now unlocked", Text("Canvas/WINDOW_AIRPLANE_BOUGHT/Text"));
			Assert.True(Shown("Canvas/WINDOW_AIRPLANE_BOUGHT"));
			Assert.False(Shown("Canvas/FlyNow/PriceHeader"));
			Assert.True(Find<FlyNowPressed>("Canvas/FlyNow").isAirplanePurchased);
			Assert.Equal(new Color(0.49f, 0.968f, 0.325f), Find<RawImage>("Canvas/FlyNow/Glow").color);
			Assert.True(Shown("Canvas/Families/b747/Owned"));
			Assert.True(Click("Canvas/WINDOW_AIRPLANE_BOUGHT/Close"));

			Assert.True(Click("Canvas/Hours"));
			// The first hours pack adds 5 h, and the balance label shows GetFormattedTime(5).
			Assert.True(Click("Canvas/WINDOW_BUY_HOURS/packhoursone"));
			Assert.Equal("Thanks for your purchase\n+5h.", Text("Canvas/PilotMessage/Text"));
			Assert.Equal(TGGameManager.GetFormattedTime(5f), Text("Canvas/Hours/Text"));
			Assert.True(Click("Canvas/PilotMessage/Close"));
			Assert.True(Click("Canvas/WINDOW_BUY_HOURS/Close"));

			Assert.True(Click("Canvas/Families/cezna172"));
			EngineHost.RunFrames(5);
			Assert.True(EngineHost.Find("Canvas/Missions/Content/mission_cezna172_2/Locked").activeSelf);
			Assert.True(Click("Canvas/NewRoute"));
			EngineHost.RunFrames(5);
			// Buying unlockmissions from the GPS view also unlocks missions in other families, and
			// updates the menu rows that are already built.
			Assert.True(Click("GPS/unlockmissions"));
			EngineHost.RunFrames(5);
			Assert.True(BrilaNia.Billing.IsPurchased("unlockmissions"));
			Assert.False(Shown("GPS/unlockmissions"));
			Assert.True(Shown("GPS/EditMission"));
			Assert.Equal(1, PlayerPrefs.GetInt("MISSION_UNLOCKED_arbus320_7"));
			Assert.True(Find<FlightMissionButton>("Canvas/Missions/Content/mission_cezna172_3").unlocked);
			Assert.False(EngineHost.Find("Canvas/Missions/Content/mission_cezna172_2/Locked").activeSelf);
			Assert.True(Shown("Canvas/Store/unlockmissions/Owned"));
			AssertNoErrors();
		}

		[Fact]
		public void HoursFlownAndBoughtMeetInOneBalanceThatUnlocksTheHoursAircraft()
		{
			Edition(TGBuildType.OUT_OF_HOURS);
			StartMission(1);
			FlyToTFFG();
			EngineHost.RunSeconds(11f);
			float flown = TGGameManager.Instance.FlightHours;
			Assert.True(flown > 0f);

			EngineHost.Shutdown();
			StartEngine();
			Edition(TGBuildType.OUT_OF_HOURS);
			Launch();
			EngineHost.RunFrames(5);
			Assert.Equal(TGGameManager.GetFormattedTime(flown), Text("Canvas/Hours/Text"));
			Assert.True(Shown("Canvas/Families/leerjet/leerjet-Promo"));
			Assert.True(Click("Canvas/Families/baron"));
			EngineHost.RunFrames(5);
			Assert.True(Find<Toggle>("Canvas/Missions/Content/mission_baron_1").isOn);
			// Hours still needed equal the family threshold minus the hours flown: 10 for baron,
			// 20 for leerjet. Example: 0.3 h flown shows 9.7 h for baron.
			Assert.Equal("FLY +" + TGGameManager.GetFormattedTime(10f - flown, true) + "\nTO UNLOCK FOR FREE", Text("Canvas/IMAGE_HOURS_TO_UNLOCK/Text"));
			Assert.True(Click("Canvas/Families/leerjet"));
			EngineHost.RunFrames(5);
			Assert.Equal("FLY +" + TGGameManager.GetFormattedTime(20f - flown, true) + "\nTO UNLOCK FOR FREE", Text("Canvas/IMAGE_HOURS_TO_UNLOCK/Text"));
			Assert.False(Shown("Canvas/FlyNow"));

			StorePays();
			Assert.True(Click("Canvas/UnlockWithHours"));
			// packhourstwo adds 10 h, which carries the balance past baron's 10 and unlocks it.
			// The second pack brings it to flown + 20, which unlocks leerjet but not embrear170.
			Assert.True(Click("Canvas/WINDOW_BUY_HOURS/packhourstwo"));
			Assert.Equal(TGGameManager.GetFormattedTime(flown + 10f), Text("Canvas/Hours/Text"));
			Assert.True(BrilaNia.Billing.IsPurchased("baron"));
			Assert.False(Shown("Canvas/Families/baron/baron-Promo"));
			Assert.Contains("Congratulations !\nYou have unlocked \nAll Baron G58 !", Find<PilotMessageBox>("Canvas/PilotMessage").messagesToShow);
			Assert.True(Click("Canvas/Families/baron"));
			EngineHost.RunSeconds(1f);
			Assert.Equal("Baron\nG58", Text("Canvas/AirplanesTypes/Scroll/Viewport/Content/barong58/Name"));
			Assert.Equal("Aircraft/baron_g58", PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_PREFAB"));
			Assert.Equal("baron", PlayerPrefs.GetString("SELECTED_MISSION_BUNDLE"));
			Assert.True(Shown("Canvas/FlyNow"));
			Assert.False(BrilaNia.Billing.IsPurchased("leerjet"));

			Assert.True(Click("Canvas/WINDOW_BUY_HOURS/packhourstwo"));
			Assert.True(BrilaNia.Billing.IsPurchased("leerjet"));
			Assert.False(Shown("Canvas/Families/leerjet/leerjet-Promo"));
			Assert.True(Shown("Canvas/Families/leerjet/Owned"));
			Assert.False(BrilaNia.Billing.IsPurchased("embrear170"));
			AssertNoErrors();
		}

		[Fact]
		public void AFlightSpendsFuelNoFuelOpensTheBuyFuelWindowAndAVideoAddsOne()
		{
			Edition(TGBuildType.OUT_OF_HOURS);
			// Fuel starts at 0, so the fuel bars show empty and FlyNow opens the buy-fuel window
			// instead of the game scene.
			PlayerPrefs.SetFloat("TGBILLING_CURRENCY_FUEL", 0f);
			PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_PREFAB", "Aircraft/cessna_172");
			OpenMenu();
			Assert.Equal("FuelEmpty", Find<Image>("Canvas/Fuel/Bar1").sprite.name);
			Assert.Equal(Color.red, Find<RawImage>("Canvas/Fuel/Glow").color);
			Assert.True(Click("Canvas/Families/cezna172"));
			EngineHost.RunFrames(5);
			Assert.True(Click("Canvas/FlyNow"));
			EngineHost.RunFrames(5);
			Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
			Assert.True(Shown("Canvas/WINDOW_BUY_FUEL"));
			Assert.Equal(0f, Currency(TGInAppsCurrencyName.FUEL));

			// Without StorePays, BuyFuel leaves the fuel at 0, while a video adds exactly one
			// unit.
			Assert.True(Click("Canvas/WINDOW_BUY_FUEL/BuyFuel"));
			Assert.Equal(0f, Currency(TGInAppsCurrencyName.FUEL));
			Assert.True(Click("Canvas/WINDOW_BUY_FUEL/WatchVideo"));
			Assert.Equal(1f, Currency(TGInAppsCurrencyName.FUEL));
			Assert.False(Shown("Canvas/WINDOW_BUY_FUEL"));
			Assert.Equal("FuelFull", Find<Image>("Canvas/Fuel/Bar1").sprite.name);
			Assert.Equal("FuelEmpty", Find<Image>("Canvas/Fuel/Bar2").sprite.name);

			// Starting the flight spends that unit, bringing fuel back to 0.
			Assert.True(Click("Canvas/FlyNow"));
			Assert.Equal(0f, Currency(TGInAppsCurrencyName.FUEL));
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 600);
			Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
			AssertNoErrors();
		}

		[Fact]
		public void TheOffersWindowShowsEachPackDiscountAgainAfterAFlight()
		{
			PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_PREFAB", "Aircraft/cessna_172");
			OpenMenu();
			Assert.False(Shown("Canvas/WINDOW_OFFERS"));
			Assert.True(Click("Canvas/Offers"));
			// The first opening shows packboing's 26% discount; after a flight, the window reads
			// packvip's 17%.
			Assert.Equal("26% OFF", Find<UIBitmapFont>("Canvas/WINDOW_OFFERS/packboing/Discount/Text").text);
			Assert.True(Shown("Canvas/WINDOW_OFFERS/packboing/Discount"));
			Assert.True(Click("Canvas/WINDOW_OFFERS/Close"));
			Assert.False(Shown("Canvas/WINDOW_OFFERS"));

			Assert.True(Click("Canvas/Families/cezna172"));
			EngineHost.RunFrames(5);
			Assert.True(Click("Canvas/FlyNow"));
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 600);
			BrilaNia.LoadScene("MenuScene");
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "MenuScene", 600);
			EngineHost.RunFrames(5);
			Assert.True(Click("Canvas/Offers"));
			Assert.Equal("17% OFF", Find<UIBitmapFont>("Canvas/WINDOW_OFFERS/packvip/Discount/Text").text);
			AssertNoErrors();
		}

		[Fact]
		public void ThePremiumEditionHidesTheOffersAndTheHoursWindow()
		{
			// The premium edition hides the offers and the club, makes the hours control
			// unclickable, and owns b747 from the start.
			Edition(TGBuildType.Premium);
			OpenMenu();
			Assert.False(Shown("Canvas/Offers"));
			Assert.False(Shown("Canvas/Store/premiumclub"));
			Assert.False(Click("Canvas/Hours"));
			Assert.False(Shown("Canvas/WINDOW_BUY_HOURS"));
			Assert.True(BrilaNia.Billing.IsPurchased("b747"));
			AssertNoErrors();
		}
	}
}
