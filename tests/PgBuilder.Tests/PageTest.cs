using Blazored.LocalStorage;
using Bunit;
using Bunit.TestDoubles;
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
		JSInterop.Mode = JSRuntimeMode.Loose;
		JSInterop.AddInvocationHandler(new StorageRead(Storage));
		JSInterop.AddInvocationHandler(new StorageWrite(Storage));
		Services.AddBlazoredLocalStorage();
	}

	protected IRenderedComponent<LayoutView> RenderPage<TPage, TLayout>() where TPage : IComponent
		=> Render<LayoutView>(parameters => parameters
			.Add(view => view.Layout, typeof(TLayout))
			.Add(view => view.ChildContent, builder =>
			{
				builder.OpenComponent<TPage>(0);
				builder.CloseComponent();
			}));

	protected IRenderedComponent<LayoutView> RenderMainPage() => RenderPage<MainWindow, MainLayout>();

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
