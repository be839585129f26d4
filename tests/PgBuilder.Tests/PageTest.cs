using Blazored.LocalStorage;
using AngleSharp.Dom;
using Bunit;
using Bunit.TestDoubles;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop.Infrastructure;
using PgBuilder;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PgBuilder.Tests;

/// <summary>
/// Renders the pages as the router does, with the browser's local storage kept in Storage.
/// </summary>
public abstract class PageTest : BunitContext
{
	protected Dictionary<string, string> Storage { get; } = new();

	protected PageTest()
	{
		_ = new App();
		GearSlot.SelectedSortOrder = new();
		JSInterop.Mode = JSRuntimeMode.Loose;
		JSInterop.AddInvocationHandler(new StorageRead(Storage));
		JSInterop.AddInvocationHandler(new StorageWrite(Storage));
		Services.AddBlazoredLocalStorage();
		Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?> { ["AppAddress"] = AppAddress }).Build());
	}

	protected const string AppAddress = "https://example.com/app";

	protected IRenderedComponent<LayoutView> RenderPage<TPage, TLayout>() where TPage : IComponent
		=> Render<LayoutView>(parameters => parameters
			.Add(view => view.Layout, typeof(TLayout))
			.Add(view => view.ChildContent, builder =>
			{
				builder.OpenComponent<TPage>(0);
				builder.CloseComponent();
			}));

	protected IRenderedComponent<LayoutView> RenderMainPage() => RenderPage<MainWindow, MainLayout>();

	protected const int PrimaryCombo = 241, SecondaryCombo = 245, LargeBar1 = 223;

	/// <summary>
	/// Chooses an entry of a combo box, such as a skill.
	/// </summary>
	protected static void Choose(IRenderedComponent<LayoutView> page, int combo, string entry)
	{
		page.Find($"[data-id='{combo}'] .wl-combo-box").Click();
		page.FindAll($"[data-id='{combo}'] .wl-dropdown .wl-li").Single(item => item.TextContent.Trim() == entry).Click();
	}

	/// <summary>
	/// The value of a large view card's row, such as 47 for the damage.
	/// </summary>
	protected static string CardValue(IRenderedComponent<LayoutView> page, int bar, int slot, int id)
		=> page.FindAll($"[data-id='{bar}'] [data-id='15']")[slot].QuerySelector($"[data-id='{id}']")!.TextContent;

	protected static bool Shown(IElement element, int id) => !element.QuerySelector($"[data-id='{id}']")!.ClassList.Contains("wl-collapsed");

	/// <summary>
	/// The first Sword card of the large view: Slash, whose damage is 20 in the data.
	/// </summary>
	protected static IElement SlashCard(IRenderedComponent<LayoutView> page) => page.FindAll($"[data-id='{LargeBar1}'] [data-id='15']")[0];

	/// <summary>
	/// The address of the last navigation, if any.
	/// </summary>
	protected string? NavigatedTo => Services.GetRequiredService<BunitNavigationManager>().History.FirstOrDefault()?.Uri;

	/// <summary>
	/// Clicks the button of the shown element with the given Id.
	/// </summary>
	protected static void ClickButton(IRenderedComponent<LayoutView> page, int id) => page.Find($"[data-id='{id}']:not(.wl-collapsed) > button").Click();

	sealed class StorageRead(Dictionary<string, string> storage)
		: JSRuntimeInvocationHandlerBase<string?>(invocation => invocation.Identifier == "localStorage.getItem", false)
	{
		protected override Task<string?> HandleAsync(JSRuntimeInvocation invocation)
			=> Task.FromResult(storage.GetValueOrDefault((string)invocation.Arguments[0]!));
	}

	sealed class StorageWrite(Dictionary<string, string> storage)
		: JSRuntimeInvocationHandlerBase<IJSVoidResult>(invocation => invocation.Identifier == "localStorage.setItem", false)
	{
		protected override Task<IJSVoidResult> HandleAsync(JSRuntimeInvocation invocation)
		{
			storage[(string)invocation.Arguments[0]!] = (string)invocation.Arguments[1]!;
			return Task.FromResult<IJSVoidResult>(null!);
		}
	}
}
