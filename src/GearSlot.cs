using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using PgObjects;

namespace PgBuilder;

/// <summary>
/// A gear slot of the build: its item list and the chosen item, with its mods and enhancements.
/// </summary>
public class GearSlot : INotifyPropertyChanged
{
	/// <summary>
	/// The local storage key of the gear filter's order.
	/// </summary>
	public const string SortOrderKey = "SelectedSortOrder";

	readonly MainWindow window;
	readonly int[] enhancementLevels = new int[GameData.Current.Enhancements.Count];
	int selectedItemIndex, availablePowerIndex = -1, selectedPowerIndex = -1;

	public GearSlot(MainWindow window, string name)
	{
		(this.window, Name) = (window, name);
		ItemList = SortedItems();
		AvailablePowerList.CollectionChanged += (_, _) => Group();
		SelectedPowerList.CollectionChanged += (_, _) => window.BuildChanged();
		RefreshPowers();
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>
	/// The gear filter's order: (int)SortType + 1 per criterion, negated for descending.
	/// </summary>
	public static List<int> SelectedSortOrder { get; set; } = new();

	public string Name { get; }

	/// <summary>
	/// "No item", then the slot's items sorted by SelectedSortOrder.
	/// </summary>
	public List<GearItem> ItemList { get; private set; }

	public int SelectedItemIndex
	{
		get => selectedItemIndex;
		set
		{
			selectedItemIndex = value;
			Array.Clear(enhancementLevels);
			Notify(nameof(SelectedItemIndex), nameof(SelectedItem), nameof(HasEnhancement), nameof(ConsumedEnhancementPoints), nameof(EnhancementEffectDescriptionList));
			window.BuildChanged();
		}
	}

	public GearItem SelectedItem => ItemList.ElementAtOrDefault(selectedItemIndex) ?? ItemList[0];

	/// <summary>
	/// The slot's items and "No item"; a click chooses one.
	/// </summary>
	public ContextMenu ItemContextMenu
	{
		get
		{
			var menu = new ContextMenu();
			for (int i = 0; i < ItemList.Count; i++)
			{
				int index = i;
				menu.Items.Add(new MenuItem { Header = ItemList[i].Name, Click = () => SelectedItemIndex = index });
			}
			return menu;
		}
	}

	/// <summary>
	/// The mods of the two chosen skills and the generic ones that fit the slot and are not
	/// selected, grouped by skill.
	/// </summary>
	public ObservableCollection<BuildPower> AvailablePowerList { get; } = new();

	public ObservableCollection<BuildPower> SelectedPowerList { get; } = new();

	public int AvailablePowerIndex
	{
		get => availablePowerIndex;
		set
		{
			availablePowerIndex = value;
			Notify(nameof(AvailablePowerIndex), nameof(IsAvailablePower));
		}
	}

	public int SelectedPowerIndex
	{
		get => selectedPowerIndex;
		set
		{
			selectedPowerIndex = value;
			Notify(nameof(SelectedPowerIndex), nameof(IsSelectedPower));
			NotifyTier();
		}
	}

	public bool IsAvailablePower => AvailablePower != null;

	public bool IsSelectedPower => SelectedPower != null;

	public int SelectedPowerTier => SelectedPower?.Tier + 1 ?? 0;

	public bool IsPowerTierIncrementable => SelectedPower?.Tier < SelectedPower?.Power.Tiers.Count - 1;

	public bool IsPowerTierDecrementable => SelectedPower?.Tier > 0;

	BuildPower? AvailablePower => AvailablePowerList.ElementAtOrDefault(availablePowerIndex);

	BuildPower? SelectedPower => SelectedPowerList.ElementAtOrDefault(selectedPowerIndex);

	public bool HasEnhancement => SelectedItem.Item?.EnhancementPoints > 0;

	public int ConsumedEnhancementPoints => enhancementLevels.Sum();

	public List<EffectDescription> EnhancementEffectDescriptionList => EnhancementEffects.Select(EffectDescription.Of).ToList();

	IEnumerable<PgEffect> EnhancementEffects => GameData.Current.Enhancements
		.Select((enhancement, element) => new PgEffect { Attribute = enhancement.PerLevel.Attribute, Value = enhancement.PerLevel.Value * enhancementLevels[element] })
		.Where(effect => effect.Value != 0);

	/// <summary>
	/// The effects that the slot adds to the build: its item's, its mods' current tiers' and its
	/// enhancements'.
	/// </summary>
	public IEnumerable<PgEffect> Effects => (SelectedItem.Item?.Effects ?? new()).Concat(SelectedPowerList.SelectMany(power => power.Effects)).Concat(EnhancementEffects);

	public void AddPower()
	{
		if (AvailablePower is not { } power)
			return;
		AvailablePowerList.Remove(power);
		SelectedPowerList.Add(power);
		AvailablePowerIndex = -1;
	}

	public void RemovePower()
	{
		if (SelectedPower is not { } power)
			return;
		SelectedPowerList.Remove(power);
		SelectedPowerIndex = -1;
		RefreshPowers();
	}

	public void ChangeTier(int change)
	{
		if (SelectedPower is not { } power || power.Tier + change < 0 || power.Tier + change >= power.Power.Tiers.Count)
			return;
		power.Tier += change;
		NotifyTier();
		window.BuildChanged();
	}

	/// <summary>
	/// Raises or lowers an element's level within the item's enhancement points.
	/// </summary>
	public void ChangeEnhancement(int element, int change)
	{
		if (enhancementLevels[element] + change < 0 || ConsumedEnhancementPoints + change > (SelectedItem.Item?.EnhancementPoints ?? 0))
			return;
		enhancementLevels[element] += change;
		Notify(nameof(ConsumedEnhancementPoints), nameof(EnhancementEffectDescriptionList));
		window.BuildChanged();
	}

	/// <summary>
	/// Follows the chosen skills: drops selected mods of other skills and lists the rest.
	/// </summary>
	public void RefreshPowers()
	{
		var skills = new[] { window.BarSkill(1)?.Skill.Key, window.BarSkill(2)?.Skill.Key, null };
		bool Fits(PgPower power) => power.Slots.Contains(Name) && skills.Contains(power.Skill);
		foreach (var power in SelectedPowerList.Where(power => !Fits(power.Power)).ToList())
			SelectedPowerList.Remove(power);
		AvailablePowerList.Clear();
		foreach (var power in GameData.Current.Powers.Where(power => Fits(power) && SelectedPowerList.All(selected => selected.Power != power)).OrderBy(power => power.Skill == null ? skills.Length : Array.IndexOf(skills, power.Skill)))
			AvailablePowerList.Add(new BuildPower(power));
		AvailablePowerIndex = -1;
	}

	/// <summary>
	/// The slot in a build's text: item|mod:tier,…|enhancement levels.
	/// </summary>
	public string Text => $"{SelectedItem.Item?.Key}|{string.Join(",", SelectedPowerList.Select(power => $"{power.Power.Key}:{power.Tier + 1}"))}|{string.Join(",", enhancementLevels)}";

	/// <summary>
	/// Reads the slot's part of a build's text for the skills given; FormatException when it is
	/// no slot of a build.
	/// </summary>
	public SlotPlan Parse(string text, string?[] skills)
	{
		var parts = text.Split('|');
		if (parts.Length != 3)
			throw new FormatException();
		var item = parts[0] == "" ? null : GameData.Current.Items.Find(item => item.Key == parts[0] && item.Slot == Name) ?? throw new FormatException();
		var mods = parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(mod =>
		{
			var (key, tier) = (mod.Split(':')[0], MainWindow.Number(mod.Split(':').Last()) - 1);
			var power = GameData.Current.Powers.Find(power => power.Key == key && power.Slots.Contains(Name) && (power.Skill == null || skills.Contains(power.Skill)));
			return power != null && tier >= 0 && tier < power.Tiers.Count ? new BuildPower(power) { Tier = tier } : throw new FormatException();
		}).ToList();
		var levels = parts[2].Split(',').Select(MainWindow.Number).ToArray();
		if (levels.Length != enhancementLevels.Length || levels.Any(level => level < 0) || levels.Sum() > (item?.EnhancementPoints ?? 0))
			throw new FormatException();
		return new SlotPlan(item, mods, levels);
	}

	public void Apply(SlotPlan plan)
	{
		SelectedItemIndex = ItemList.FindIndex(item => item.Item == plan.Item);
		SelectedPowerList.Clear();
		plan.Mods.ForEach(SelectedPowerList.Add);
		RefreshPowers();
		plan.Levels.CopyTo(enhancementLevels, 0);
		Notify(nameof(ConsumedEnhancementPoints), nameof(EnhancementEffectDescriptionList));
		window.BuildChanged();
	}

	/// <summary>
	/// Marks the first mod of each skill's group, which shows the skill's name.
	/// </summary>
	void Group()
	{
		for (int i = 0; i < AvailablePowerList.Count; i++)
			AvailablePowerList[i].IsFirst = i == 0 || AvailablePowerList[i - 1].SkillName != AvailablePowerList[i].SkillName;
	}

	/// <summary>
	/// Sorts the list again by SelectedSortOrder, keeping the chosen item.
	/// </summary>
	public void SortItems()
	{
		var selected = SelectedItem.Item;
		ItemList = SortedItems();
		selectedItemIndex = ItemList.FindIndex(item => item.Item == selected);
		Notify(nameof(ItemList), nameof(SelectedItemIndex));
	}

	List<GearItem> SortedItems()
	{
		var items = GameData.Current.Items.Where(item => item.Slot == Name);
		IOrderedEnumerable<PgItem>? sorted = null;
		foreach (var sortOrder in SelectedSortOrder)
		{
			Func<PgItem, IComparable> key = (SortType)(Math.Abs(sortOrder) - 1) switch
			{
				SortType.Level => item => item.Level,
				SortType.Value => item => item.Value,
				_ => item => item.Name,
			};
			sorted = sorted == null
				? sortOrder < 0 ? items.OrderByDescending(key) : items.OrderBy(key)
				: sortOrder < 0 ? sorted.ThenByDescending(key) : sorted.ThenBy(key);
		}
		return (sorted ?? items.OrderBy(item => item.Name)).Prepend(null).Select(item => new GearItem(this, item)).ToList();
	}

	void NotifyTier() => Notify(nameof(SelectedPowerTier), nameof(IsPowerTierIncrementable), nameof(IsPowerTierDecrementable));

	void Notify(params string[] propertyNames)
	{
		foreach (var propertyName in propertyNames)
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}

public record SlotPlan(PgItem? Item, List<BuildPower> Mods, int[] Levels);

/// <summary>
/// An entry of a slot's item list: an item, or "No item".
/// </summary>
public class GearItem
{
	public GearItem(GearSlot slot, PgItem? item) => (Slot, Item) = (slot, item);

	public GearSlot Slot { get; }

	public PgItem? Item { get; }

	public bool IsNoItem => Item == null;

	public string Name => Item?.Name ?? "No item";

	public int IconId => Item?.IconId ?? 0;

	public string? ItemDescription => Item?.Description;

	public List<EffectDescription> ItemEffectDescriptionList => Item?.Effects.Select(EffectDescription.Of).ToList() ?? new();

	public ObservableCollection<BuildPower> SelectedPowerList => Slot.SelectedPowerList;
}

/// <summary>
/// An effect as a line of text, with the icon of the ability it names.
/// </summary>
public record EffectDescription(List<int> IconList, string Description)
{
	static readonly Dictionary<string, PgAttribute> attributes = GameData.Current.Attributes.ToDictionary(attribute => attribute.Key);

	public static PgAttribute Attribute(PgEffect effect) => attributes[effect.Attribute];

	public static EffectDescription Of(PgEffect effect)
	{
		var attribute = Attribute(effect);
		var ability = GameData.Current.Abilities.Find(ability => ability.Key == attribute.Ability);
		var number = StatValue.Format(effect.Value);
		var text = attribute.Label.Contains("{0}")
			? attribute.Label.Replace("{0}", number)
			: $"{attribute.Label} {(effect.Value < 0 ? "" : "+")}{number}{(attribute.IsPercent ? "%" : "")}";
		return new EffectDescription(ability == null ? new() : new() { ability.IconId }, text);
	}
}
