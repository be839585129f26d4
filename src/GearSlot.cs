using System.ComponentModel;
using System.Windows.Controls;
using PgObjects;

namespace PgBuilder;

/// <summary>
/// A gear slot of the build: its item list and the chosen item.
/// </summary>
public class GearSlot : INotifyPropertyChanged
{
	/// <summary>
	/// The local storage key of the gear filter's order.
	/// </summary>
	public const string SortOrderKey = "SelectedSortOrder";

	readonly MainWindow window;
	int selectedItemIndex;

	public GearSlot(MainWindow window, string name)
	{
		(this.window, Name) = (window, name);
		ItemList = SortedItems();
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
			Notify(nameof(SelectedItemIndex), nameof(SelectedItem));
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
	/// The effects that the slot adds to the build.
	/// </summary>
	public IEnumerable<PgEffect> Effects => SelectedItem.Item?.Effects ?? Enumerable.Empty<PgEffect>();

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

	protected void Notify(params string[] propertyNames)
	{
		foreach (var propertyName in propertyNames)
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}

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
}

/// <summary>
/// An effect as a line of text, with the icon of the ability it names.
/// </summary>
public record EffectDescription(List<int> IconList, string Description)
{
	static readonly Dictionary<string, PgAttribute> attributes = GameData.Current.Attributes.ToDictionary(attribute => attribute.Key);

	public static EffectDescription Of(PgEffect effect)
	{
		var attribute = attributes[effect.Attribute];
		var ability = GameData.Current.Abilities.Find(ability => ability.Key == attribute.Ability);
		var number = StatValue.Format(effect.Value);
		var text = attribute.Label.Contains("{0}")
			? attribute.Label.Replace("{0}", number)
			: $"{attribute.Label} {(effect.Value < 0 ? "" : "+")}{number}{(attribute.IsPercent ? "%" : "")}";
		return new EffectDescription(ability == null ? new() : new() { ability.IconId }, text);
	}
}
