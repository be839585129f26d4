using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using PgObjects;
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
public partial class MainWindow : MainWindowUI
{
	/// <summary>
	/// The views' command keys: key NameCommand runs the method OnName.
	/// </summary>
	static readonly string[] Commands = { "FilterGear", "AddPower", "RemovePower", "IncrementTier", "DecrementTier", "IncrementEnhancement", "DecrementEnhancement", "AddEffect",
		"LoadBuildFile", "CopyBuildFile", "ClearBuildFile", "ExternalLink" };

	/// <summary>
	/// The Id of the Cold + button in WindowGearItemEnhancementTemplateLayout; each element's
	/// buttons follow three Ids later.
	/// </summary>
	const int FirstEnhancementButtonId = 151;

	int selectedGearSlot, skillIndex1 = -1, skillIndex2 = -1, view;

	public MainWindow()
	{
		AbilitySlot1List = Enumerable.Range(0, 6).Select(_ => new AbilitySlot(this, 1)).ToList();
		AbilitySlot2List = Enumerable.Range(0, 6).Select(_ => new AbilitySlot(this, 2)).ToList();
		GearSlotList = new[] { "Head", "Chest", "Legs", "Hands", "Feet", "Ring", "Necklace", "Main Hand", "Off Hand" }
			.Select(name => new GearSlot(this, name)).ToList();
		SelectedEffectList.CollectionChanged += (_, _) =>
		{
			NotifyPropertyChanged(nameof(IsEffectListNotFull));
			BuildChanged();
		};
		BuildFileList.CollectionChanged += (_, _) => _ = GetLocalStorage().SetItemAsync(BuildFilesKey, BuildFileList.ToList());
	}

	public List<BuildSkill> SkillList { get; } = BuildSkill.All();

	public int SelectedSkillIndex1 { get => skillIndex1; set => SelectSkill(ref skillIndex1, value, AbilitySlot1List); }

	public int SelectedSkillIndex2 { get => skillIndex2; set => SelectSkill(ref skillIndex2, value, AbilitySlot2List); }

	public List<AbilitySlot> AbilitySlot1List { get; }

	public List<AbilitySlot> AbilitySlot2List { get; }

	/// <summary>
	/// The effects of the chosen items, mods, enhancements and buffs.
	/// </summary>
	public List<PgEffect> Effects { get; } = new();

	/// <summary>
	/// The sum of each attribute over the build's effects.
	/// </summary>
	public Dictionary<string, double> Attributes { get; } = new();

	/// <summary>
	/// The buffs: ten at most.
	/// </summary>
	public ObservableCollection<BuildEffect> SelectedEffectList { get; } = new();

	public bool IsEffectListNotFull => SelectedEffectList.Count < 10;

	public bool IsAbilitySmallView { get => view == 0; set => SetView(value, 0); }

	public bool IsAbilityLargeView { get => view == 1; set => SetView(value, 1); }

	public bool IsItemView { get => view == 2; set => SetView(value, 2); }

	public bool IsAbilityView => view < 2;

	public bool IsSmallView => view == 0;

	public bool IsLargeView => view == 1;

	/// <summary>
	/// The simulator is not offered.
	/// </summary>
	public bool IsSimulatorView => false;

	public List<GearSlot> GearSlotList { get; }

	/// <summary>
	/// The Items view's first row of slots; GearSlot2List is the second.
	/// </summary>
	public List<GearSlot> GearSlot1List => GearSlotList.GetRange(0, 5);

	public List<GearSlot> GearSlot2List => GearSlotList.GetRange(5, 4);

	public int SelectedGearSlot { get => selectedGearSlot; set => Set(ref selectedGearSlot, value); }

	protected override async Task OnInitializedAsync()
	{
		GearSlot.SelectedSortOrder = await GetLocalStorage().GetItemAsync<List<int>>(GearSlot.SortOrderKey) ?? GearSlot.SelectedSortOrder;
		GearSlotList.ForEach(slot => slot.SortItems());
		await RestoreBuild();
	}

	internal BuildSkill? BarSkill(int bar) => SkillList.ElementAtOrDefault(bar == 1 ? skillIndex1 : skillIndex2);

	/// <summary>
	/// Choosing a skill fills its bar with the skill's abilities in data order.
	/// </summary>
	void SelectSkill(ref int index, int value, List<AbilitySlot> bar, [CallerMemberName] string propertyName = "")
	{
		Set(ref index, value, propertyName);
		var abilities = SkillList.ElementAtOrDefault(value)?.Abilities ?? new();
		for (int i = 0; i < bar.Count; i++)
			bar[i].Ability = abilities.ElementAtOrDefault(i);
		GearSlotList.ForEach(slot => slot.RefreshPowers());
		AbilitiesChanged();
	}

	/// <summary>
	/// Shows the abilities as the build now changes them, and keeps the build.
	/// </summary>
	internal void BuildChanged()
	{
		if (applying)
			return;
		Effects.Clear();
		Effects.AddRange(GearSlotList.SelectMany(slot => slot.Effects).Concat(SelectedEffectList.SelectMany(buff => buff.Buff.Effects)));
		Attributes.Clear();
		foreach (var effect in Effects)
			Attributes[effect.Attribute] = Attributes.GetValueOrDefault(effect.Attribute) + effect.Value;
		foreach (var slot in AbilitySlot1List.Concat(AbilitySlot2List))
			slot.Refresh();
		NotifyPropertyChanged(nameof(IsBuildReady), nameof(IsBuildStarted));
		_ = GetLocalStorage().SetItemAsStringAsync(CurrentBuildKey, BuildText);
	}

	/// <summary>
	/// Lets the bars pick the template of each slot again, empty or not.
	/// </summary>
	internal void AbilitiesChanged()
	{
		NotifyPropertyChanged(nameof(AbilitySlot1List), nameof(AbilitySlot2List));
		BuildChanged();
	}

	void SetView(bool isChecked, int newView)
	{
		if (!isChecked)
			return;
		view = newView;
		NotifyPropertyChanged(nameof(IsAbilitySmallView), nameof(IsAbilityLargeView), nameof(IsItemView), nameof(IsAbilityView), nameof(IsSmallView), nameof(IsLargeView));
	}

	void OnFilterGear(object sender, ExecutedRoutedEventArgs e) => Navigation.NavigateTo("/GearFilter");

	/// <summary>
	/// The slot whose button was clicked.
	/// </summary>
	static GearSlot SlotOf(ExecutedRoutedEventArgs e) => (GearSlot)((FrameworkElement)e.OriginalSource!).DataContext!;

	static int ElementOf(ExecutedRoutedEventArgs e) => (((FrameworkElement)e.OriginalSource!).Id - FirstEnhancementButtonId) / 3;

	void OnAddPower(object sender, ExecutedRoutedEventArgs e) => SlotOf(e).AddPower();

	void OnRemovePower(object sender, ExecutedRoutedEventArgs e) => SlotOf(e).RemovePower();

	void OnIncrementTier(object sender, ExecutedRoutedEventArgs e) => SlotOf(e).ChangeTier(1);

	void OnDecrementTier(object sender, ExecutedRoutedEventArgs e) => SlotOf(e).ChangeTier(-1);

	void OnIncrementEnhancement(object sender, ExecutedRoutedEventArgs e) => SlotOf(e).ChangeEnhancement(ElementOf(e), 1);

	void OnDecrementEnhancement(object sender, ExecutedRoutedEventArgs e) => SlotOf(e).ChangeEnhancement(ElementOf(e), -1);

	/// <summary>
	/// Adds the first buff not yet chosen, or the first buff once all are.
	/// </summary>
	void OnAddEffect(object sender, ExecutedRoutedEventArgs e)
	{
		var buffs = GameData.Current.Buffs;
		SelectedEffectList.Add(new BuildEffect(this, buffs.Find(buff => SelectedEffectList.All(chosen => chosen.Buff != buff)) ?? buffs[0]));
	}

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
