/*
 * Checks the gear sort filter page: reordering its rows by drag and drop, flipping a row, and how
 * Apply and Cancel treat GearSlot.SelectedSortOrder and its saved copy in Storage. The last test
 * checks that the main page reads the saved order, switches gear slot tabs and navigates to the
 * filter.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;

namespace PgBuilder.Tests;

public class GearFilterTests : PageTest
{
	const int ApplyButton = 297, CancelButton = 298;

	/// <summary>
	/// The filter as the main page's filter button opens it.
	/// </summary>
	IRenderedComponent<LayoutView> RenderFilter()
	{
		// The main page renders first, so the filter starts from the state the main page sets up,
		// such as the order it reads from Storage.
		RenderMainPage();
		return RenderPage<GearFilterWindow, GearFilterLayout>();
	}

	/// <summary>
	/// Each row becomes its text parts joined by spaces, for example "1 Name".
	/// </summary>
	static string[] Rows(IRenderedComponent<LayoutView> page)
		=> page.FindAll(".wl-li").Select(row => string.Join(" ", row.QuerySelectorAll(".wl-text").Select(text => text.TextContent))).ToArray();

	/// <summary>
	/// Clicks the button of the row's visible toggle, the one whose wrapper is not collapsed.
	/// </summary>
	static void Flip(IElement row) => row.QuerySelector(".wl:not(.wl-collapsed) > button")!.Click();

	[Fact]
	public void ApplySavesTheReorderedAndFlippedOrderAndReturns()
	{
		var page = RenderFilter();
		Assert.Equal(new[] { "1 Name", "2 Level", "3 Value" }, Rows(page));

		page.FindAll(".wl-li")[1].DragStart();
		// Dropping the second row on the first moves it to the top and renumbers the rows.
		page.FindAll(".wl-li")[0].Drop();
		Assert.Equal(new[] { "1 Level", "2 Name", "3 Value" }, Rows(page));
		Flip(page.FindAll(".wl-li")[1]);
		ClickButton(page, ApplyButton);

		Assert.Equal(new[] { -2, -1, -3 }, GearSlot.SelectedSortOrder);
		// Apply stores the order as JSON text under SortOrderKey and then returns to "/".
		Assert.Equal("[-2,-1,-3]", Storage[GearSlot.SortOrderKey]);
		Assert.Equal("/", NavigatedTo);
	}

	[Fact]
	public void CancelLeavesTheSavedOrder()
	{
		GearSlot.SelectedSortOrder = new() { 2, 1, 3 };
		var page = RenderFilter();
		Assert.Equal(new[] { "1 Level", "2 Name", "3 Value" }, Rows(page));

		page.FindAll(".wl-li")[2].DragStart();
		page.FindAll(".wl-li")[0].Drop();
		Flip(page.FindAll(".wl-li")[0]);
		ClickButton(page, CancelButton);

		Assert.Equal(new[] { 2, 1, 3 }, GearSlot.SelectedSortOrder);
		// Cancel returns to "/" without writing to Storage or changing the order in memory.
		Assert.False(Storage.ContainsKey(GearSlot.SortOrderKey));
		Assert.Equal("/", NavigatedTo);
	}

	[Fact]
	public void MainPageReadsTheSavedOrderSwitchesSlotTabsAndOpensTheFilter()
	{
		Storage[GearSlot.SortOrderKey] = "[-3]";
		var page = RenderMainPage();
		Assert.Equal(new[] { -3 }, GearSlot.SelectedSortOrder);

		var tabs = page.FindAll(".wl-tab");
		Assert.Equal(new[] { "Head", "Chest", "Legs", "Hands", "Feet", "Ring", "Necklace", "Main Hand", "Off Hand" }, tabs.Select(tab => tab.TextContent.Trim()));
		tabs[1].Click();
		Assert.Equal("Chest", page.Find(".wl-tab.wl-selected").TextContent.Trim());
		// SelectedGearSlot is the index of the clicked tab, here 1 for Chest.
		Assert.Equal(1, page.FindComponent<MainWindow>().Instance.SelectedGearSlot);

		ClickButton(page, 141);
		Assert.Equal("/GearFilter", NavigatedTo);
	}
}
