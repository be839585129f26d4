using System.ComponentModel;

namespace PgBuilder;

/// <summary>
/// A gear slot of the build.
/// </summary>
public class GearSlot : INotifyPropertyChanged
{
	/// <summary>
	/// The local storage key of the gear filter's order.
	/// </summary>
	public const string SortOrderKey = "SelectedSortOrder";

	public GearSlot(string name) => Name = name;

	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>
	/// The gear filter's order: (int)SortType + 1 per criterion, negated for descending.
	/// </summary>
	public static List<int> SelectedSortOrder { get; set; } = new();

	public string Name { get; }
}
