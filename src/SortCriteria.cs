/*
 * One sort criterion of the gear filter window. It holds a sort type, a direction that can be
 * toggled, and a rank equal to its 1-based position in the window's Items.
 */
using System.ComponentModel;

namespace PgBuilder;

public enum SortType { Name, Level, Value }

/// <summary>
/// One criterion of the gear filter page: its rank follows the page's list order.
/// </summary>
public class SortCriteria : INotifyPropertyChanged
{
	readonly GearFilterWindow window;

	public SortCriteria(SortType sortType, bool isDescending, GearFilterWindow window)
	{
		(SortType, IsDescending, this.window) = (sortType, isDescending, window);
		// Any change to the collection raises a change of Index, because moving or removing other
		// criteria shifts this one's rank.
		window.Items.CollectionChanged += (_, _) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Index)));
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	public SortType SortType { get; }

	public string Name => SortType.ToString();

	/// <summary>
	/// Position is 1-based, so the third item reports 3. An item not in the list reports 0, since
	/// IndexOf gives -1.
	/// </summary>
	public int Index => window.Items.IndexOf(this) + 1;

	public bool IsDescending { get; private set; }

	public void ToggleOrder()
	{
		IsDescending = !IsDescending;
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsDescending)));
	}
}
