/*
 * Checks mods on a chest item and traces each change through Fire Bolt's damage. Mods move between
 * the available and selected lists by button and by drag and drop, and a selected mod's tier can
 * be changed. Item enhancement points are also tested. The last test checks StatValue on its own:
 * the attribute values named in Add are summed onto Base, the percentages named in Percent are
 * summed and scale that total, and IsModified tells a rise from a fall.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using PgObjects;

namespace PgBuilder.Tests;

public class ModTests : PageTest
{
	const int Available = 186, Selected = 175, LargeBar2 = 224, Damage = 47, ChestTab = 1;

	/// <summary>
	/// Sword and Fire Magic chosen, on the Chest tab. Fire Bolt, the first Fire Magic ability,
	/// deals 50 Fire damage.
	/// </summary>
	IRenderedComponent<LayoutView> RenderChest()
	{
		var page = RenderMainPage();
		Choose(page, PrimaryCombo, "Sword");
		Choose(page, SecondaryCombo, "Fire Magic");
		page.FindAll(".wl-tab")[ChestTab].Click();
		return page;
	}

	static string[] Rows(IRenderedComponent<LayoutView> page, int list) => page.FindAll($"[data-id='{list}'] .wl-li").Select(row => row.TextContent.Trim()).ToArray();

	[Fact]
	public void ModsMoveAcrossChangeTierAndChangeTheAbilitiesTheyName()
	{
		var page = RenderChest();
		Assert.Equal(new[] { "Sword", "Fire Magic", "Generic" }, page.FindAll($"[data-id='{Available}'] [data-id='124']").Select(name => name.TextContent));
		Assert.Equal(new[] { "Riposte stuns the target for 1 seconds", "Fire damage +5%", "All damage +2%" }, page.FindAll($"[data-id='{Available}'] [data-id='117'], [data-id='{Available}'] [data-id='128']").Select(name => name.TextContent));

		page.FindAll($"[data-id='{Available}'] .wl-li")[1].Click();
		ClickButton(page, 184);
		Assert.Equal(new[] { "Fire damage +5%" }, Rows(page, Selected));
		// Fire damage +5% on Fire Bolt's 50 gives 50 × 1.05 = 52.5.
		Assert.Equal("52.5", CardValue(page, LargeBar2, 0, Damage));

		page.FindAll($"[data-id='{Selected}'] .wl-li")[0].Click();
		ClickButton(page, 181);
		// Button 181 raises the tier to 2, which doubles the mod's value to +10% and gives 55.
		Assert.Equal("2", page.Find("[data-id='180']").TextContent);
		Assert.Equal("Fire damage +10%", Rows(page, Selected)[0]);
		Assert.Equal("55", CardValue(page, LargeBar2, 0, Damage));
		ClickButton(page, 182);
		ClickButton(page, 182);
		// Two lowering clicks from tier 2 end at tier 1, so the tier does not drop below 1.
		Assert.Equal("1", page.Find("[data-id='180']").TextContent);

		page.FindAll($"[data-id='{Available}'] .wl-li")[0].DragStart();
		// Dropping on the selected list's end marker appends the mod after the one already there.
		page.Find($"[data-id='{Selected}'] .wl-li-end").Drop();
		Assert.Equal("Riposte stuns the target for 1 seconds", Rows(page, Selected)[1]);
		Assert.Equal("Riposte stuns the target for 1 seconds", page.FindAll($"[data-id='{LargeBar1}'] [data-id='15']")[2].QuerySelector("[data-id='13']")!.TextContent);

		page.FindAll($"[data-id='{Selected}'] .wl-li")[0].Click();
		ClickButton(page, 185);
		// Removing the Fire mod returns Fire Bolt to 50 and puts the mod back in the available
		// list.
		Assert.Equal("50", CardValue(page, LargeBar2, 0, Damage));
		Assert.Contains(Rows(page, Available), row => row.EndsWith("Fire damage +5%"));
	}

	[Fact]
	public void EnhancementPointsRaiseElementsWithinTheItemsPoints()
	{
		var page = RenderChest();
		Assert.False(Shown(page.Find("[data-id='173']"), 149));
		Choose(page, 142, "Ember Robe");
		Assert.True(Shown(page.Find("[data-id='173']"), 149));
		// Ember Robe alone gives 57.5, which is 50 raised by 15%.
		Assert.Equal("57.5", CardValue(page, LargeBar2, 0, Damage));

		ClickButton(page, 160);
		ClickButton(page, 160);
		Assert.EndsWith("Enhancements (2 points used)", page.Find("[data-id='149'] .wl-expander-header").TextContent);
		Assert.Equal("Fire damage (enhancement) +10%", page.Find("[data-id='148'] [data-id='145']").TextContent);
		// Enhancement and item percentages add rather than multiply: 50 × (1 + 0.15 + 0.10) =
		// 62.5. Sword's Slash stays at 20.
		Assert.Equal("62.5", CardValue(page, LargeBar2, 0, Damage));
		Assert.Equal("20", CardValue(page, LargeBar1, 0, Damage));

		ClickButton(page, 161);
		for (int i = 0; i < 8; i++)
			ClickButton(page, 151);
		// Eight raising clicks end at 6 points used, so points stop at the item's limit; Fire Bolt
		// then reads 60.
		Assert.EndsWith("Enhancements (6 points used)", page.Find("[data-id='149'] .wl-expander-header").TextContent);
		Assert.Equal("60", CardValue(page, LargeBar2, 0, Damage));
	}

	[Fact]
	public void StatsAddThenScaleAndAreMarkedByHowTheyChanged()
	{
		var stat = new PgStat { Base = 20, Add = { "A" }, Percent = { "P", "Q" } };
		(string, bool?) With(params (string, double)[] attributes)
		{
			var value = new StatValue(stat, attributes.ToDictionary(pair => pair.Item1, pair => pair.Item2));
			return (value.AsString, value.IsModified);
		}

		// (20 + 8) × (1 + (10 − 5)/100) = 29.4, a rise, so IsModified is true.
		Assert.Equal(("29.4", true), With(("A", 8), ("P", 10), ("Q", -5)));
		Assert.Equal(("16", false), With(("A", -4)));
		// The percentages cancel to 0, the value stays 20, and IsModified is null for an unchanged
		// value. By contrast, A at −4 gives 16 with false for a fall.
		Assert.Equal(("20", null), With(("P", 10), ("Q", -10)));
		// AsStringPercent prints the scaled value with a percent sign: 100 × 2 = 200%.
		Assert.Equal("200%", new StatValue(new PgStat { Base = 100, Percent = { "P" } }, new Dictionary<string, double> { ["P"] = 100 }).AsStringPercent);
		// A StatValue built without a stat has no value.
		Assert.False(new StatValue(null, new Dictionary<string, double>()).HasValue);
	}
}
