/*
 * Checks that a build survives a round trip through its text form. Copying writes
 * MainWindow.BuildText to the clipboard through JS interop, Clear resets the page, and loading the
 * same text as a file restores it. Files are uploaded through the InputFile component, and each
 * result is read from the status element and the file list. Further tests cover a file that is not
 * a build, a build kept across a second render of the page, and the download link.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace PgBuilder.Tests;

public class BuildFileTests : PageTest
{
	const int CopyButton = 267, ClearButton = 268, FileList = 269, Status = 306, Fairy = 250, LoreLevel = 255;

	/// <summary>
	/// Uploads the text as a file with the given name through the page's InputFile component.
	/// </summary>
	static void LoadFile(IRenderedComponent<LayoutView> page, string name, string text)
		=> page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(text, name));

	static string StatusText(IRenderedComponent<LayoutView> page) => page.Find($"[data-id='{Status}']").TextContent;

	/// <summary>
	/// Sword and Fire Magic, Parry Stance in the second slot, Ember Robe with a mod at tier 2 and
	/// a point of Fire, two buffs, a fairy of lore level 12.
	/// </summary>
	static void MakeBuild(IRenderedComponent<LayoutView> page)
	{
		Choose(page, PrimaryCombo, "Sword");
		Choose(page, SecondaryCombo, "Fire Magic");
		// Right-clicking the second 210 element of bar 219 and picking entry 5 puts Parry Stance
		// in that slot.
		page.FindAll("[data-id='219'] [data-id='210']")[1].ContextMenu();
		page.FindAll(".wl-menuitem")[5].Click();
		// Tab 1 is the Chest slot, so the item combo below picks a chest item.
		page.FindAll(".wl-tab")[1].Click();
		Choose(page, 142, "Ember Robe");
		page.FindAll("[data-id='186'] .wl-li")[1].Click();
		ClickButton(page, 184);
		page.Find("[data-id='175'] .wl-li").Click();
		ClickButton(page, 181);
		ClickButton(page, 160);
		ClickButton(page, 199);
		ClickButton(page, 199);
		page.Find($"[data-id='{Fairy}'] label").Click();
		page.Find($"[data-id='{LoreLevel}'] input").Change("12");
	}

	[Fact]
	public void ACopiedBuildClearedAndLoadedBackComesBackWhole()
	{
		var page = RenderMainPage();
		MakeBuild(page);
		var built = page.FindComponent<MainWindow>().Instance.BuildText;
		ClickButton(page, CopyButton);
		// The clipboard text is read from the recorded JS call, and it must match BuildText
		// exactly.
		var copied = (string)JSInterop.Invocations["navigator.clipboard.writeText"].Single().Arguments[0]!;
		Assert.Equal(built, copied);
		// Pins the saved form of the chest line, so any change to the build text format breaks
		// this test.
		Assert.Contains("Chest=EmberRobe|FireDamage:2|0,0,0,1,0,0", copied);

		ClickButton(page, ClearButton);
		Assert.Equal("Build cleared.", StatusText(page));
		Assert.Equal("", page.Find($"[data-id='{PrimaryCombo}'] .wl-combo-box").TextContent.Trim());
		Assert.True(page.Find($"[data-id='{ClearButton}'] button").HasAttribute("disabled"));
		// Clear also resets the lore level input to 0 and disables the Clear button itself.
		Assert.Equal("0", page.Find($"[data-id='{LoreLevel}'] input").GetAttribute("value"));

		LoadFile(page, "mine.txt", copied);
		Assert.Equal("Loaded mine.txt.", StatusText(page));
		Assert.Equal(copied, page.FindComponent<MainWindow>().Instance.BuildText);
		// A loaded file is added to the file list under its name.
		Assert.Equal("mine.txt", page.Find($"[data-id='{FileList}'] .wl-li").TextContent.Trim());
		Assert.Equal("True", page.Find($"[data-id='{Fairy}'] label").GetAttribute("data-checked"));
		Assert.Equal("Fire damage +10%", page.Find("[data-id='175'] .wl-li").TextContent.Trim());
	}

	[Fact]
	public void AFileThatIsNoBuildChangesNothingAndSaysSo()
	{
		var page = RenderMainPage();
		Choose(page, PrimaryCombo, "Archery");
		var before = page.FindComponent<MainWindow>().Instance.BuildText;

		// The text starts like a build but names an unknown skill. The whole file is rejected: the
		// build keeps its old text and the file is not listed.
		LoadFile(page, "notes.txt", "Build Planner build\nSkill1=Nothing");
		Assert.Equal("notes.txt is not a build file: nothing changed.", StatusText(page));
		Assert.Equal(before, page.FindComponent<MainWindow>().Instance.BuildText);
		Assert.Empty(page.FindAll($"[data-id='{FileList}'] .wl-li"));

		page.Find($"[data-id='{LoreLevel}'] input").Change("7a");
		// A lore level that is not a whole number is not accepted, and the input keeps 0.
		Assert.Equal("0", page.Find($"[data-id='{LoreLevel}'] input").GetAttribute("value"));
	}

	[Fact]
	public void TheBuildAndItsFilesAreKeptWhenThePageOpensAgain()
	{
		var page = RenderMainPage();
		MakeBuild(page);
		LoadFile(page, "kept.txt", page.FindComponent<MainWindow>().Instance.BuildText);
		var built = page.FindComponent<MainWindow>().Instance.BuildText;

		// The second render gets back both the build and the loaded file list without any new
		// input.
		var reopened = RenderMainPage();
		Assert.Equal(built, reopened.FindComponent<MainWindow>().Instance.BuildText);
		Assert.Equal("Sword", reopened.Find($"[data-id='{PrimaryCombo}'] .wl-combo-box").TextContent.Trim());

		ClickButton(reopened, ClearButton);
		// After Clear, clicking the listed file loads the build again from the kept copy.
		reopened.Find($"[data-id='{FileList}'] .wl-li").Click();
		Assert.Equal("Loaded kept.txt.", StatusText(reopened));
		Assert.Equal(built, reopened.FindComponent<MainWindow>().Instance.BuildText);
	}

	[Fact]
	public void TheDownloadLinkOpensTheConfiguredAddressInANewTab()
	{
		var page = RenderMainPage();
		Assert.False(Shown(page.Find("[data-id='310']"), 311));
		Assert.True(Shown(page.Find("[data-id='310']"), 315));

		page.Find("[data-id='315'] a").Click();
		// Clicking the link calls the browser's open with AppAddress and "_blank", so the address
		// opens in a new tab.
		Assert.Equal(new object?[] { AppAddress, "_blank" }, JSInterop.Invocations["open"].Single().Arguments);
	}
}
