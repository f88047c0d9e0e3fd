/*
 * Checks the in-app store as the menu scene shows and runs it: catalogue titles, prices and
 * ownership labels on the family tiles, a purchase the store declines, a paid pack that unlocks
 * its member items and survives a relaunch, a consumable currency pack, and pack discount
 * arithmetic. Each test opens the menu first. Tests that must complete a sale call StorePays
 * before clicking. Otherwise the purchase is expected to fail and leave ownership unchanged.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class StoreTests : EngineTest
	{

		[Fact]
		public void StoreItemsShowTheCatalogueTitlesTheStorePricesAndOwnership()
		{
			OpenMenu();
			// An unowned family shows its price and a Buy Now button with its Owned label hidden,
			// while an owned one shows Owned and hides its price.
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
			// StorePays is not called here, so the click on the pack only yields a failure log
			// line whose text ends with the product id.
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/Offers")));
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/WINDOW_OFFERS/packall")));
			Assert.Contains(EngineHost.Log, line => line.Contains("Purchase failed") && line.EndsWith(".packall"));
			Assert.False(BrilaNia.Billing.IsPurchased("packall"));
			Assert.False(BrilaNia.Billing.IsPurchased("b747"));
			Assert.True(Shown("Canvas/WINDOW_OFFERS/packall/BuyNow"));
		}

		[Fact]
		public void APaidPackIsOwnedWithItsItemsAndStaysOwnedAfterARelaunch()
		{
			OpenMenu();
			StorePays();
			List<string> heard = new List<string>();
			// Subscribed before the click so the whole purchase sequence is recorded.
			BrilaNia.Billing.onPurchasedInApp += heard.Add;
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/Offers")));
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/WINDOW_OFFERS/packboing")));
			Assert.True(BrilaNia.Billing.IsPurchased("packboing"));
			Assert.True(BrilaNia.Billing.IsPurchased("b777"));
			Assert.False(BrilaNia.Billing.IsPurchased("arbus320"));
			// The pack is reported first, then each of its three aircraft in pack order, and
			// arbus320 stays out because it is not in this pack.
			Assert.Equal(new[] { "packboing", "b747", "b757", "b777" }, heard);
			Assert.Equal("Owned", Find<TMP_Text>("Canvas/Families/b747/Owned").text);
			Assert.True(Shown("Canvas/Families/b747/Owned"));

			// Ownership must come back from storage after the relaunch, not from in-memory state.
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
			EngineHost.Click(EngineHost.Find("Canvas/Hours"));
			// Clicked twice: each purchase credits 10 hours, so the balance rises by 20 and the
			// pack is never marked as owned.
			EngineHost.Click(EngineHost.Find("Canvas/WINDOW_BUY_HOURS/packhourstwo"));
			EngineHost.Click(EngineHost.Find("Canvas/WINDOW_BUY_HOURS/packhourstwo"));
			Assert.Equal(before + 20f, BrilaNia.Billing.GetCurrencyAmount(TGInAppsCurrencyName.HOURS));
			Assert.False(BrilaNia.Billing.IsPurchased("packhourstwo"));
		}

		[Fact]
		public void PacksAreDiscountedAgainstTheirItemsBoughtApart()
		{
			OpenMenu();
			TGInAppPurchase pack = InApp("packboing");
			float apart = InApp("b747").price + InApp("b757").price + InApp("b777").price;
			// The three items bought separately total 26.97, and the pack must report that same
			// sum.
			Assert.Equal(26.97f, apart, 3);
			Assert.Equal(apart, pack.packItemsPrice, 3);
			// With the pack at 19.99, 1 − 19.99/26.97 ≈ 0.2588, which the label rounds to 26%; a
			// plain item has no discount text.
			Assert.Equal(1f - 19.99f / 26.97f, pack.packDiscount, 3);
			Assert.Equal("26% OFF", pack.packDiscountText);
			Assert.Equal(string.Empty, InApp("b747").packDiscountText);
		}
	}
}
