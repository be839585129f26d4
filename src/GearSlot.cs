namespace PgBuilder;

/// <summary>
/// A gear slot of the build.
/// </summary>
public class GearSlot
{
	/// <summary>
	/// The gear filter's order: (int)SortType + 1 per criterion, negated for descending.
	/// </summary>
	public static List<int> SelectedSortOrder { get; set; } = new();
}
