using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class StoreTests : FlightTest
	{
		static bool Shown(string path) { return EngineHost.Find(path).activeInHierarchy; }

		[Fact]
		public void StoreItemsShowTheCatalogueTitlesTheStorePricesAndOwnership()
		{
			OpenMenu();
			Assert.Equal("All Boeing 747", Find<TMP_Text>("Canvas/Families/b747/Title").text);
			Assert.Equal("$9.99", Find<TMP_Text>("Canvas/Families/b747/Price").text);
			Assert.Equal("Buy Now", Find<TMP_Text>("Canvas/Families/b747/BuyNow").text);
			Assert.False(Shown("Canvas/Families/b747/Owned"));
			Assert.Equal("Owned", Find<TMP_Text>("Canvas/Families/cezna172/Owned").text);
			Assert.False(Shown("Canvas/Families/cezna172/Price"));
			AssertNoErrors();
		}

		[Fact]
		public void APurchaseReachesTheStoreWhichTakesNoPaymentAndTheItemStaysUnowned()
		{
			OpenMenu();
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/Store/packall")));
			Assert.Contains(EngineHost.Log, line => line.Contains("Purchase failed") && line.EndsWith(".packall"));
			Assert.False(BrilaNia.Billing.IsPurchased("packall"));
			Assert.False(BrilaNia.Billing.IsPurchased("b747"));
			Assert.True(Shown("Canvas/Store/packall/BuyNow"));
		}

		[Fact]
		public void APaidPackIsOwnedWithItsItemsAndStaysOwnedAfterARelaunch()
		{
			OpenMenu();
			StorePays();
			List<string> heard = new List<string>();
			BrilaNia.Billing.onPurchasedInApp += heard.Add;
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/Store/packboing")));
			Assert.True(BrilaNia.Billing.IsPurchased("packboing"));
			Assert.True(BrilaNia.Billing.IsPurchased("b777"));
			Assert.False(BrilaNia.Billing.IsPurchased("arbus320"));
			Assert.Equal(new[] { "packboing", "b747", "b757", "b777" }, heard);
			Assert.Equal("Owned", Find<TMP_Text>("Canvas/Families/b747/Owned").text);
			Assert.True(Shown("Canvas/Families/b747/Owned"));

			Relaunch();
			Assert.True(BrilaNia.Billing.IsPurchased("packboing"));
			Assert.True(BrilaNia.Billing.IsPurchased("b757"));
			Assert.True(Shown("Canvas/Families/b757/Owned"));
			AssertNoErrors();
		}

		[Fact]
		public void ABoughtCurrencyPackCreditsItsAmountAndIsNotOwned()
		{
			OpenMenu();
			StorePays();
			float before = BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.HOURS);
			EngineHost.Click(EngineHost.Find("Canvas/Store/packhourstwo"));
			EngineHost.Click(EngineHost.Find("Canvas/Store/packhourstwo"));
			Assert.Equal(before + 20f, BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.HOURS));
			Assert.False(BrilaNia.Billing.IsPurchased("packhourstwo"));
		}

		[Fact]
		public void PacksAreDiscountedAgainstTheirItemsBoughtApart()
		{
			OpenMenu();
			TGInAppPurchase pack = InApp("packboing");
			float apart = InApp("b747").price + InApp("b757").price + InApp("b777").price;
			Assert.Equal(26.97f, apart, 3);
			Assert.Equal(apart, pack.packItemsPrice, 3);
			Assert.Equal(1f - 19.99f / 26.97f, pack.packDiscount, 3);
			Assert.Equal("26% OFF", pack.packDiscountText);
			Assert.Equal(string.Empty, InApp("b747").packDiscountText);
		}

		[Fact]
		public void FuelIsSpentOnEachFlightAndEarnedByARewardedVideo()
		{
			TGBuildConfig.BUILD_TYPE = TGBuildType.OUT_OF_HOURS;
			OpenMenu();
			FuelManager fuel = null;
			EngineHost.Build(() =>
			{
				fuel = new GameObject("Fuel").AddComponent<FuelManager>();
				fuel.fuelPurchaseOptions = new GameObject("BuyFuel");
				fuel.glow = new GameObject("Glow").AddComponent<RawImage>();
				fuel.fuelbars = new Image[10];
				for (int i = 0; i < 10; i++) fuel.fuelbars[i] = new GameObject("Bar" + i).AddComponent<Image>();
			});
			EngineHost.RunFrames(2);
			Assert.Equal(10f, BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.FUEL));

			Find<TGMenuBuyButton>("Canvas/FlyNow").SetInApp("cezna172");
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/FlyNow")));
			Assert.Equal(9f, BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.FUEL));

			fuel.ShowRewarded();
			Assert.Equal(10f, BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.FUEL));
			Assert.False(fuel.fuelPurchaseOptions.activeSelf);
		}

		[Fact]
		public void HoursFlownAndBoughtMeetInOneBalanceThatUnlocksAnAircraft()
		{
			StartMission(1);
			FlyToTFFG();
			Assert.True(TGGameManager.Instance.FlightHours > 0f);
			EngineHost.RunSeconds(11f);
			Assert.True(EngineHost.Find("Layout/FlightCompleted").activeInHierarchy);
			float flown = TGGameManager.Instance.FlightHours;
			Assert.Equal(flown, BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.FlightHours), 4);

			Relaunch();
			StorePays();
			EngineHost.Click(EngineHost.Find("Canvas/Store/packhoursone"));
			Assert.Equal(flown + 5f, BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.HOURS), 4);

			InApp("baron").purchased = false;
			TMP_Text hours = null;
			PromoItemsBehaviour promo = null;
			EngineHost.Build(() =>
			{
				MenuHoursCheck check = new GameObject("Hours").AddComponent<MenuHoursCheck>();
				hours = check.HoursTxt = new GameObject("Text").AddComponent<TextMeshProUGUI>();
				promo = new GameObject("baron-Promo").AddComponent<PromoItemsBehaviour>();
				promo.requiredHours = 5f + flown / 2f;
			});
			EngineHost.RunFrames(2);
			Assert.Equal(TGGameManager.GetFormattedTime(flown + 5f), hours.text);
			Assert.True(BrilaNia.Billing.IsPurchased("baron"));
			Assert.False(promo.gameObject.activeSelf);
		}
	}
}
