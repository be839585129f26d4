/*
 * Checks the buff list on the main page: the add button, a buff's icon, its hover card and
 * right-click menu, and the effect of buffs on a Sword ability's damage.
 */
using Bunit;
using Microsoft.AspNetCore.Components.Web;

namespace PgBuilder.Tests;

public class BuffTests : PageTest
{
	const int AddBuff = 199, Buffs = 200, Icon = 196, Damage = 47;

	[Fact]
	public void BuffsAreAddedChangedAndRemovedUpToTen()
	{
		var page = RenderMainPage();
		Choose(page, PrimaryCombo, "Sword");
		ClickButton(page, AddBuff);
		Assert.Equal("icon.png?id=4001", page.Find($"[data-id='{Buffs}'] [data-id='{Icon}'] img").GetAttribute("src"));
		// Battle Cry raises all damage by 10%, so Slash's 20 becomes 22.
		Assert.Equal("22", CardValue(page, LargeBar1, 0, Damage));

		page.Find($"[data-id='{Buffs}'] [data-id='{Icon}']").TriggerEvent("onmouseenter", new MouseEventArgs());
		Assert.Equal("Battle Cry A shout that raises all damage by 10%.", string.Join(" ", page.FindAll(".wl-tooltip .wl-text").Select(text => text.TextContent)));

		page.Find($"[data-id='{Buffs}'] [data-id='{Icon}']").ContextMenu();
		Assert.Equal(new[] { "Battle Cry", "Fire Ward", "Eagle Eye", "Haste", "Stone Skin", "Remove" }, page.FindAll(".wl-menuitem").Select(item => item.TextContent));
		page.FindAll(".wl-menuitem")[1].Click();
		Assert.Equal("icon.png?id=4002", page.Find($"[data-id='{Buffs}'] [data-id='{Icon}'] img").GetAttribute("src"));
		// Fire Ward leaves Slash at its base damage of 20.
		Assert.Equal("20", CardValue(page, LargeBar1, 0, Damage));
		page.Find($"[data-id='{Buffs}'] [data-id='{Icon}']").ContextMenu();
		// Index 5 is the Remove entry, which comes last in the menu after the five buffs.
		page.FindAll(".wl-menuitem")[5].Click();
		Assert.Empty(page.FindAll($"[data-id='{Buffs}'] [data-id='{Icon}']"));

		for (int i = 0; i < 10; i++)
			ClickButton(page, AddBuff);
		Assert.Equal(10, page.FindAll($"[data-id='{Buffs}'] [data-id='{Icon}']").Count);
		// Ten buffs is the limit: after the tenth is added, the add button is disabled.
		Assert.True(page.Find($"[data-id='{AddBuff}'] button").HasAttribute("disabled"));
	}
}
