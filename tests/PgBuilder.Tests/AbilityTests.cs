/*
 * Drives the rendered main page through bUnit to check the skill combos, the ability bars they
 * fill, the slot menus, the hover cards and the view switch buttons. Each test renders a fresh
 * page and picks skills with the shared Choose helper. It then clicks, right-clicks or hovers
 * elements found by data-id and reads back icon sources, text and styles. The tests rely on the
 * page re-rendering after each event, so that the next Find sees the new markup.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace PgBuilder.Tests;

public class AbilityTests : PageTest
{
	/// <summary>
	/// The primary combo fills SmallBar1 and the secondary combo fills SmallBar2, as the tests
	/// below show.
	/// </summary>
	const int SmallBar1 = 219, SmallBar2 = 220;

	/// <summary>
	/// Returns the src of every img inside the bar's data-id 210 elements, in document order, so
	/// index 1 belongs to the second of those elements; an img without src gives null.
	/// </summary>
	static string?[] Icons(IRenderedComponent<LayoutView> page, int bar)
		=> page.FindAll($"[data-id='{bar}'] [data-id='210'] img").Select(image => image.GetAttribute("src")).ToArray();

		[Fact]
	public void SkillComboListsSkillsWithTheSubskillInItalicsAndFillsItsBar()
	{
		var page = RenderMainPage();
		// The combo must be opened by a click before its dropdown entries exist in the markup.
		page.Find($"[data-id='{PrimaryCombo}'] .wl-combo-box").Click();
		var entries = page.FindAll($"[data-id='{PrimaryCombo}'] .wl-dropdown .wl-li");
		Assert.Equal(new[] { "Sword", "Archery", "Fire Magic", "Inferno" }, entries.Select(entry => entry.TextContent.Trim()));
		// Only the fourth entry's inner 236 element is checked, and it must carry italic style.
		Assert.Contains("font-style:italic", entries[3].QuerySelector("[data-id='236']")!.GetAttribute("style"));

		entries[0].Click();
		Assert.Equal("Sword", page.Find($"[data-id='{PrimaryCombo}'] .wl-combo-box").TextContent.Trim());
		// Choosing Sword fills the bar with six icons whose ids run from 1001 to 1006.
		Assert.Equal(Enumerable.Range(1001, 6).Select(id => $"icon.png?id={id}"), Icons(page, SmallBar1));
	}

	[Fact]
	public void RightClickingASlotListsTheSkillsAbilitiesAndPutsTheChosenOneThere()
	{
		var page = RenderMainPage();
		Choose(page, SecondaryCombo, "Inferno");
		// Inferno fills only four icons, fewer than Sword's six.
		Assert.Equal(4, Icons(page, SmallBar2).Length);

		page.FindAll($"[data-id='{SmallBar2}'] [data-id='210']")[1].ContextMenu();
		Assert.Equal(new[] { "Meteor", "Ember Storm", "Searing Strike", "Phoenix Guard" }, page.FindAll(".wl-menuitem").Select(item => item.TextContent));
		page.FindAll(".wl-menuitem")[3].Click();
		Assert.Equal("icon.png?id=1304", Icons(page, SmallBar2)[1]);

		// Right-clicking a 208 element and choosing the first entry adds an ability rather than
		// replacing one. Its icon appears at index 4, after the four existing icons, and the menu
		// closes.
		page.FindAll($"[data-id='{SmallBar2}'] [data-id='208']")[0].ContextMenu();
		page.FindAll(".wl-menuitem")[0].Click();
		Assert.Equal("icon.png?id=1301", Icons(page, SmallBar2)[4]);
		Assert.Empty(page.FindAll(".wl-menu"));
	}

	[Fact]
	public void HoveringASmallAbilityShowsItsCard()
	{
		var page = RenderMainPage();
		Choose(page, PrimaryCombo, "Archery");
		page.FindAll($"[data-id='{SmallBar1}'] [data-id='210']")[1].TriggerEvent("onmouseenter", new MouseEventArgs());

		var card = page.Find(".wl-tooltip");
		Assert.Equal("Aimed Shot", card.QuerySelector("[data-id='18']")!.TextContent);
		Assert.Equal("12", card.QuerySelector("[data-id='26']")!.TextContent);
		Assert.True(Shown(card, 31));
		Assert.Equal("Arrow", card.QuerySelector("[data-id='78']")!.TextContent);
		Assert.Contains("This is a Core Attack.", card.TextContent);

		// Leaving the same element removes the card, so the tooltip lasts only while the pointer
		// is over it.
		page.FindAll($"[data-id='{SmallBar1}'] [data-id='210']")[1].TriggerEvent("onmouseleave", new MouseEventArgs());
		Assert.Empty(page.FindAll(".wl-tooltip"));
	}

	[Fact]
	public void CardRowsHideWhenTheirValueIsAbsent()
	{
		var page = RenderMainPage();
		Choose(page, PrimaryCombo, "Sword");
		var cards = page.FindAll($"[data-id='{LargeBar1}'] [data-id='15']");

		var slash = cards[0];
		Assert.False(Shown(slash, 24));
		Assert.True(Shown(slash, 36));
		Assert.True(Shown(slash, 89));
		// Rows are checked by data-id: Slash hides row 24 and shows every other row listed here.
		Assert.Equal(new[] { true, true, true }, new[] { 96, 99, 102 }.Select(id => Shown(slash, id)));

		var bleedingCut = cards[4];
		Assert.True(Shown(bleedingCut, 105));
		Assert.Contains("<b>40</b> Trauma damage over <b>8</b> seconds", bleedingCut.QuerySelector("[data-id='14']")!.InnerHtml);

		var parryStance = cards[5];
		Assert.True(Shown(parryStance, 24));
		// Parry Stance shows row 24, which Slash hides, and hides every row in this list.
		Assert.All(new[] { 31, 36, 39, 45, 49, 53, 57, 76, 89, 105 }, id => Assert.False(Shown(parryStance, id)));
		Assert.Contains("Reduces damage taken by <b>25%</b>", parryStance.QuerySelector("[data-id='7']")!.InnerHtml);
	}

	[Fact]
	public void ViewButtonsSwitchTheMiddleOfThePage()
	{
		var page = RenderMainPage();
		// A view section counts as hidden when its element has the wl-collapsed class.
		bool Collapsed(int id) => page.Find($"[data-id='{id}']").ClassList.Contains("wl-collapsed");
		Assert.False(Collapsed(216));
		Assert.True(Collapsed(221));
		Assert.True(Collapsed(303));

		// Clicking the 260 label swaps which sections are collapsed and moves data-checked from
		// 259 to 260, so the buttons act as a single choice.
		page.Find("[data-id='260'] label").Click();
		Assert.True(Collapsed(216));
		Assert.False(Collapsed(221));
		Assert.False(Collapsed(303));
		Assert.Equal("True", page.Find("[data-id='260'] label").GetAttribute("data-checked"));
		Assert.Equal("False", page.Find("[data-id='259'] label").GetAttribute("data-checked"));

		page.Find("[data-id='261'] label").Click();
		Assert.True(Collapsed(317));
		Assert.False(Collapsed(318));
	}
}
