/*
 * Checks gear item selection on the main page. It covers the item combo for a slot tab, the
 * effects shown for a chosen item, the damage change the item makes to a Sword ability, the item
 * card's right-click menu, and the sort order of the item list.
 */
using Bunit;
using Microsoft.AspNetCore.Components;

namespace PgBuilder.Tests;

public class GearTests : PageTest
{
	/// <summary>
	/// RingTab is the index of Ring among the slot tabs.
	/// </summary>
	const int ItemCombo = 142, RingTab = 5;

	/// <summary>
	/// Opens the Ring tab and its item combo, then returns the text of the dropdown entries; in
	/// both tests the no-item choice comes first.
	/// </summary>
	static string[] RingItems(IRenderedComponent<LayoutView> page)
	{
		page.FindAll(".wl-tab")[RingTab].Click();
		page.Find($"[data-id='{ItemCombo}'] .wl-combo-box").Click();
		return page.FindAll($"[data-id='{ItemCombo}'] .wl-dropdown .wl-li").Select(entry => entry.TextContent.Trim()).ToArray();
	}

	[Fact]
	public void ChoosingAnItemShowsItAndItsEffectsAndChangesTheAbilitiesItNames()
	{
		var page = RenderMainPage();
		Choose(page, PrimaryCombo, "Sword");
		var damage = SlashCard(page).QuerySelector("[data-id='47']")!;
		Assert.Equal("20", damage.TextContent);
		Assert.Contains("color:#FFFFFFFF", damage.GetAttribute("style"));

		Assert.Equal(new[] { "No Item Selected...", "Band of Steel", "Ruby Ring" }, RingItems(page));
		page.FindAll($"[data-id='{ItemCombo}'] .wl-dropdown .wl-li")[1].Click();
		Assert.Equal("Band of Steel", page.Find($"[data-id='{ItemCombo}'] .wl-combo-box").TextContent.Trim());
		Assert.Equal("Sword damage +5%", page.Find("[data-id='147'] [data-id='145']").TextContent);
		damage = SlashCard(page).QuerySelector("[data-id='47']")!;
		// Band of Steel adds 5% to Sword damage, so Slash goes from 20 to 21 and its colour
		// changes to mark the raised value.
		Assert.Equal("21", damage.TextContent);
		Assert.Contains("color:#90EE90FF", damage.GetAttribute("style"));

		var ringCard = page.FindAll("[data-id='233'] [data-id='206']")[0];
		Assert.Equal("Band of Steel", ringCard.QuerySelector("[data-id='135']")!.TextContent);
		ringCard.ContextMenu();
		Assert.Equal(new[] { "No item", "Band of Steel", "Ruby Ring" }, page.FindAll(".wl-menuitem").Select(item => item.TextContent));
		// Choosing "No item" from the card menu removes the ring, and Slash returns to 20.
		page.FindAll(".wl-menuitem")[0].Click();
		Assert.Equal("20", SlashCard(page).QuerySelector("[data-id='47']")!.TextContent);
	}

	[Fact]
	public void ItemListsFollowTheSavedSortOrder()
	{
		Assert.Equal(new[] { "No Item Selected...", "Band of Steel", "Ruby Ring" }, RingItems(RenderMainPage()));

		// This saved order puts Ruby Ring before Band of Steel, while the no-item entry stays
		// first.
		Storage[GearSlot.SortOrderKey] = "[-2,1,3]";
		Assert.Equal(new[] { "No Item Selected...", "Ruby Ring", "Band of Steel" }, RingItems(RenderMainPage()));
	}
}
