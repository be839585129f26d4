/*
 * Wraps one PgBuff that the build uses. Its context menu can swap the buff for any buff in the
 * game data, or remove it from the window's selected effect list.
 */
using System.Windows.Controls;
using PgObjects;

namespace PgBuilder;

/// <summary>
/// A buff of the build.
/// </summary>
public class BuildEffect
{
	readonly MainWindow window;

	public BuildEffect(MainWindow window, PgBuff buff) => (this.window, Buff) = (window, buff);

	public PgBuff Buff { get; }

	public string Name => Buff.Name;

	public string Description => Buff.Description;

	public int IconId => Buff.IconId;

	/// <summary>
	/// Every buff to switch to, and Remove.
	/// </summary>
	public ContextMenu EffectContextMenu
	{
		get
		{
			// The list is captured when the menu is built, and both actions edit that same list.
			var list = window.SelectedEffectList;
			var menu = new ContextMenu();
			foreach (var buff in GameData.Current.Buffs)
				menu.Items.Add(new MenuItem { Header = buff.Name, Click = () => list[list.IndexOf(this)] = new BuildEffect(window, buff) });
			menu.Items.Add(new MenuItem { Header = "Remove", Click = () => list.Remove(this) });
			return menu;
		}
	}
}
