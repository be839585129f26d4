// Stand-in for the WPF-style layout library's item controls: lists of templates with selection,
// drop-downs, tabs and drag and drop between lists.
using System.Collections;
using System.Windows;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using WpfLayout.Blazor;

namespace System.Windows.Controls
{
	/// <summary>
	/// Shows each item of ItemsSourceBinding through its template, or the one a selector picks.
	/// Without PanelOrientation the items stack as in WPF's default panel. The views set it on
	/// their strips, where it names the panel's cross axis: a Vertical panel lines its items up
	/// side by side (ability bars, buff strips, rows of items), a Horizontal one stacks them (a
	/// mod's icons).
	/// </summary>
	[CascadingTypeParameter(nameof(TItem))]
	public class ItemsControlElement<TItem> : FrameworkElement
	{
		Binding<object?>? selectedIndex;
		object? selected;

		[Parameter] public string? ItemsSourceBinding { get; set; }
		[Parameter] public string? ItemTemplateKey { get; set; }
		[Parameter] public string? ItemTemplateSelectorKey { get; set; }
		[Parameter] public Orientation? PanelOrientation { get; set; }
		[Parameter] public bool PanelWrap { get; set; }
		[Parameter] public string? SelectedIndexBinding { get; set; }

		protected IList? Items { get; private set; }

		protected int SelectedIndex => selected as int? ?? -1;

		protected object? SelectedItem => SelectedIndex >= 0 && SelectedIndex < Items?.Count ? Items[SelectedIndex] : null;

		protected override string CssClass => "wl-items";

		protected override void OnInitialized()
		{
			base.OnInitialized();
			Bind(ItemsSourceBinding, value => Items = value as IList);
			selectedIndex = Bind(SelectedIndexBinding, value => selected = value);
		}

		protected virtual void Select(int index) => WriteBack(selectedIndex, index);

		protected override string ExtraStyle() => (PanelOrientation == Orientation.Vertical ? "flex-direction:row;" : "flex-direction:column;") + (PanelWrap ? "flex-wrap:wrap;" : "");

		protected override void RenderContent(RenderTreeBuilder builder)
		{
			for (int i = 0; i < Items?.Count; i++)
				RenderItem(builder, Items[i], i);
		}

		protected void RenderItem(RenderTreeBuilder builder, object? item, int index) => RenderTemplate(builder, 0, ItemTemplateKey, ItemTemplateSelectorKey, item, index);

		/// <summary>
		/// A clickable box around an item's template.
		/// </summary>
		protected void RenderEntry(RenderTreeBuilder builder, string cssClass, int index, RenderFragment content)
		{
			builder.OpenElement(0, "div");
			builder.SetKey((Items![index], index));
			builder.AddAttribute(1, "class", index == SelectedIndex ? cssClass + " wl-selected" : cssClass);
			builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Select(index)));
			AddEntryAttributes(builder, index);
			builder.AddContent(9, content);
			builder.CloseElement();
		}

		protected virtual void AddEntryAttributes(RenderTreeBuilder builder, int index)
		{
		}
	}

	/// <summary>
	/// Selects on click. With IsDragDropTarget it reorders its items by drag and drop and takes
	/// the items of IsDragDrop lists dropped on it.
	/// </summary>
	public class ListBoxElement<TItem> : ItemsControlElement<TItem>
	{
		[Parameter] public bool IsDragDrop { get; set; }
		[Parameter] public bool IsDragDropTarget { get; set; }
		[Parameter] public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }

		protected override string CssClass => "wl-list";

		protected override string ExtraStyle() => "";

		protected override void AddEntryAttributes(RenderTreeBuilder builder, int index)
		{
			if (!IsDragDrop && !IsDragDropTarget)
				return;
			builder.AddAttribute(3, "draggable", "true");
			builder.AddAttribute(4, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, () => EventExt.DragStart(Items, index, IsDragDrop)));
			builder.AddAttribute(5, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, () => EventExt.Drop(Items, index, IsDragDropTarget)));
			builder.AddEventPreventDefaultAttribute(6, "ondragover", true);
			builder.AddEventStopPropagationAttribute(7, "ondrop", true);
		}

		protected override void RenderContent(RenderTreeBuilder builder)
		{
			for (int i = 0; i < Items?.Count; i++)
			{
				int index = i;
				RenderEntry(builder, "wl-li", index, entry => RenderItem(entry, Items[index], index));
			}
			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "wl-li-end");
			builder.AddAttribute(12, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, () => EventExt.Drop(Items, Items?.Count ?? 0, IsDragDropTarget)));
			builder.AddEventPreventDefaultAttribute(13, "ondragover", true);
			builder.CloseElement();
		}
	}

	/// <summary>
	/// Shows the selected item through its template and lists all on a click.
	/// </summary>
	public class ComboBoxElement<TItem> : ItemsControlElement<TItem>
	{
		bool open;

		protected override string CssClass => "wl-combo";

		protected override string ExtraStyle() => "";

		protected override void RenderContent(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "wl-combo-box");
			builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => open = !open));
			if (SelectedItem != null)
				RenderItem(builder, SelectedItem, SelectedIndex);
			builder.CloseElement();
			if (!open)
				return;
			RenderBackdrop(builder, 3, () => open = false);
			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "wl-popup wl-dropdown");
			for (int i = 0; i < Items?.Count; i++)
			{
				int index = i;
				RenderEntry(builder, "wl-li", index, entry => RenderItem(entry, Items[index], index));
			}
			builder.CloseElement();
		}

		protected override void Select(int index)
		{
			open = false;
			base.Select(index);
		}
	}

	/// <summary>
	/// A header per item and the selected item's content.
	/// </summary>
	public class TabControlElement<TItem> : ItemsControlElement<TItem>
	{
		[Parameter] public string? HeaderTemplateKey { get; set; }
		[Parameter] public string? ContentTemplateKey { get; set; }

		protected override string CssClass => "wl-tabs";

		protected override string ExtraStyle() => "";

		protected override void RenderContent(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "wl-tab-strip");
			for (int i = 0; i < Items?.Count; i++)
			{
				int index = i;
				RenderEntry(builder, "wl-tab", index, entry => RenderTemplate(entry, 0, HeaderTemplateKey, null, Items[index], index));
			}
			builder.CloseElement();
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "wl-box wl-tab-page");
			RenderTemplate(builder, 4, ContentTemplateKey, null, SelectedItem, SelectedIndex);
			builder.CloseElement();
		}
	}
}

namespace WpfLayout.Blazor
{
	/// <summary>
	/// The item being dragged between lists.
	/// </summary>
	public static class EventExt
	{
		static (IList Items, int Index, bool CanLeave)? dragged;

		internal static void DragStart(IList? items, int index, bool canLeave) => dragged = items == null ? null : (items, index, canLeave);

		/// <summary>
		/// Moves the dragged item to the index of the target list: within its own list, or into
		/// another one when it may leave its list.
		/// </summary>
		internal static void Drop(IList? target, int index, bool isTarget)
		{
			if (dragged is not { } drag || target == null || !isTarget || (drag.Items != target && !drag.CanLeave))
				return;
			dragged = null;
			var item = drag.Items[drag.Index];
			drag.Items.RemoveAt(drag.Index);
			target.Insert(Math.Min(index, target.Count), item);
		}
	}
}
