// Stand-in for the WPF-style layout library (WpfLayout.Blazor part): layout values, the contracts
// between elements, templates, layouts and pages, and the cells that panels place their children in.
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace WpfLayout.Blazor;

public enum HorizontalAlignment { Left, Center, Right, Stretch }
public enum VerticalAlignment { Top, Center, Bottom, Stretch }
public enum Orientation { Horizontal, Vertical }
public enum TextAlignment { Left, Right, Center, Justify }
public enum ScrollBarVisibility { Disabled, Auto, Hidden, Visible }

public record Alignment(HorizontalAlignment Horizontal, VerticalAlignment Vertical);

/// <summary>
/// Sizes in pixels; NaN leaves one unset.
/// </summary>
public class Dimension
{
	readonly double[] sizes;

	public Dimension(double width, double height) : this(width, double.NaN, double.NaN, height, double.NaN, double.NaN) { }

	public Dimension(double width, double minWidth, double maxWidth, double height, double minHeight, double maxHeight)
		=> sizes = new[] { width, minWidth, maxWidth, height, minHeight, maxHeight };

	internal string ToCss()
	{
		string[] names = { "width", "min-width", "max-width", "height", "min-height", "max-height" };
		var css = new StringBuilder();
		for (int i = 0; i < sizes.Length; i++)
			if (!double.IsNaN(sizes[i]))
				css.Append(names[i]).Append(':').Append(ValueHelper.Px(sizes[i])).Append(';');
		return css.ToString();
	}
}

public interface IFrameworkElementParent
{
	bool FindChildByName(string name, out FrameworkElement? child);
	void AddChild(FrameworkElement child);
	void NotifyChildVisibilityChanged(FrameworkElement child, bool force);
	void NotifyChildLoaded(FrameworkElement child);
}

/// <summary>
/// A component rendered for a template key; its data context is the one its elements bind to.
/// </summary>
public interface IDataTemplateHost : IFrameworkElementParent
{
	object? DataContext { get; }
}

public interface IDataTemplateParent
{
	void NotifyTemplateLoaded(IDataTemplateHost host);
}

public interface IControlTemplateHost : IFrameworkElementParent
{
}

public interface IControlTemplateParent
{
	void NotifyTemplateLoaded(IControlTemplateHost host);
}

/// <summary>
/// The layout around a page: its elements bind to DataContext, the page it is paired with.
/// </summary>
public interface ILayout : IFrameworkElementParent
{
	ILayoutParent Parent { get; }
	object DataContext { get; }
	Panel RootPanel { get; }
	void SetParent(ILayoutParent parent);
}

public interface ILayoutParent
{
	void SetAttachedLayout(ILayout layout);
	Task NotifyLayoutLoaded(ILayout layout);
}

/// <summary>
/// A page shown in exactly one layout.
/// </summary>
public interface ILayoutComponentSingle
{
}

/// <summary>
/// A page that raises Loaded, Closing and Closed.
/// </summary>
public interface IEventContainer
{
}

public interface IResource
{
}

public interface IResourceContainer
{
	Dictionary<object, IResource> ResourceList { get; }
	void AddResource(object key, IResource resource);
}

public interface ICommandBindingContainer
{
	List<CommandBinding> CommandBindingList { get; }
	void AddCommandBinding(CommandBinding commandBinding);
}

/// <summary>
/// A cell of a panel: it pads the one element it holds.
/// </summary>
public abstract class CellBase : ComponentBase
{
	[Parameter] public Thickness Padding { get; set; }
	[Parameter] public RenderFragment? ChildContent { get; set; }

	protected abstract string CssClass { get; }
	protected virtual string Placement => "";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "wl-box " + CssClass);
		builder.AddAttribute(2, "style", Placement + (Padding == default ? "" : "padding:" + Padding.ToCss()));
		builder.AddContent(3, ChildContent);
		builder.CloseElement();
	}
}

public class GridContent : CellBase
{
	[Parameter] public int Row { get; set; }
	[Parameter] public int Column { get; set; }
	[Parameter] public int ColumnSpan { get; set; } = 1;

	protected override string CssClass => "wl-cell";
	protected override string Placement => $"grid-row:{Row + 1};grid-column:{Column + 1}/span {ColumnSpan};";
}

/// <summary>
/// One side of a dock panel: its containers dock there in order, and a DockPanelContent inside it
/// takes the rest.
/// </summary>
public class DockPanelContent : ComponentBase
{
	[Parameter] public string Dock { get; set; } = "None";
	[Parameter] public RenderFragment? ChildContent { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "wl-dc wl-dc-" + Dock.ToLowerInvariant());
		builder.AddContent(2, ChildContent);
		builder.CloseElement();
	}
}

public class DockPanelContainer : CellBase
{
	[Parameter] public bool IsLast { get; set; }

	protected override string CssClass => IsLast ? "wl-dcc wl-last" : "wl-dcc";
}

public class StackPanelContent : CellBase
{
	protected override string CssClass => "wl-spc";
}

public abstract class DefinitionBase : ComponentBase
{
	[CascadingParameter] public FrameworkElement? Owner { get; set; }

	protected void Register(bool column, string size) => (Owner as Grid)?.AddDefinition(column, size);
}

public class ColumnDefinition : DefinitionBase
{
	[Parameter] public string Width { get; set; } = "*";

	protected override void OnInitialized() => Register(true, Width);
}

public class RowDefinition : DefinitionBase
{
	[Parameter] public string Height { get; set; } = "*";

	protected override void OnInitialized() => Register(false, Height);
}

/// <summary>
/// The controls' element markers: the items themselves come from ItemsSourceBinding.
/// </summary>
public class ItemsControlContent<TItem> : ComponentBase { }
public class ListBoxContent<TItem> : ComponentBase { }
public class ComboBoxContent<TItem> : ComponentBase { }
public class TabControlContent<TItem> : ComponentBase { }
