/*
 * Renders the main page and checks that its text contains each settings, buff and build file
 * label.
 */
using Bunit;

namespace PgBuilder.Tests;

public class StartTests : PageTest
{
	[Fact]
	public void MainPageShowsSettingsBuffsAndBuildFileButtons()
	{
		var page = RenderMainPage();

		var text = page.Find(".wl").TextContent;
		foreach (var part in new[] { "Skills", "Character", "View", "Load...", "Copy...", "Clear", "Add Buff" })
			Assert.Contains(part, text);
	}
}
