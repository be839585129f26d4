using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Windows.Input;
using WpfLayout.Blazor;

namespace PgBuilder;

/// <summary>
/// The main page and its view model: skills and ability bars, gear, buffs, character and build
/// files.
/// </summary>
[Layout(typeof(MainLayout))]
[Route("/")]
public class MainWindow : MainWindowUI
{
	/// <summary>
	/// The views' command keys: key NameCommand runs the method OnName.
	/// </summary>
	static readonly string[] Commands = { "FilterGear" };

	int selectedGearSlot;

	public List<GearSlot> GearSlotList { get; } = new[] { "Head", "Chest", "Legs", "Hands", "Feet", "Ring", "Necklace", "Main Hand", "Off Hand" }
		.Select(name => new GearSlot(name)).ToList();

	public int SelectedGearSlot { get => selectedGearSlot; set => Set(ref selectedGearSlot, value); }

	protected override async Task OnInitializedAsync()
	{
		GearSlot.SelectedSortOrder = await GetLocalStorage().GetItemAsync<List<int>>(GearSlot.SortOrderKey) ?? GearSlot.SelectedSortOrder;
	}

	void OnFilterGear(object sender, ExecutedRoutedEventArgs e) => Navigation.NavigateTo("/GearFilter");

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<CascadingValue<MainWindow>>(0);
		builder.AddAttribute(1, "Value", this);
		builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildPageContent);
		builder.CloseComponent();
	}

	static void BuildPageContent(RenderTreeBuilder builder)
	{
		builder.OpenComponent<Resources>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)GearFilterWindow.BuildResources);
		builder.CloseComponent();
		builder.OpenComponent<CommandBindings>(2);
		builder.AddAttribute(3, "ChildContent", (RenderFragment)(bindings =>
		{
			foreach (var command in Commands)
			{
				bindings.OpenComponent<CommandBinding>(0);
				bindings.AddAttribute(1, "CommandKey", command + "Command");
				bindings.AddAttribute(2, "Executed", "On" + command);
				bindings.CloseComponent();
			}
		}));
		builder.CloseComponent();
	}
}
