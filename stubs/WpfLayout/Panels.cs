// Stand-in for the WPF-style layout library's panels and decorators, laid out with CSS grid and
// flexbox (see wwwroot/wpflayout.css).
using System.Globalization;
using System.Windows;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using WpfLayout.Blazor;

namespace System.Windows.Controls;

public abstract class Panel : FrameworkElement
{
	IJSObjectReference? unloadListener;

	[Inject] IJSRuntime JS { get; set; } = default!;

	/// <summary>
	/// Message boxes are the browser's own: there is no window handle to prepare.
	/// </summary>
	public void InitMessageBoxWithHandle()
	{
	}

	/// <summary>
	/// Calls back when the browser tab closes or reloads, until this panel goes away.
	/// </summary>
	public async Task InstallBeforeUnloadListener(Func<Task> onBeforeUnload)
	{
		var module = await JS.InvokeAsync<IJSObjectReference>("import", "./_content/WpfLayout/wpflayout.js");
		if (module != null)
			unloadListener = await module.InvokeAsync<IJSObjectReference>("onBeforeUnload", DotNetObjectReference.Create(new UnloadCallback(onBeforeUnload)));
	}

	public override void Dispose()
	{
		base.Dispose();
		_ = unloadListener?.InvokeVoidAsync("dispose");
	}

	class UnloadCallback(Func<Task> callback)
	{
		[JSInvokable]
		public Task Invoke() => callback();
	}
}

/// <summary>
/// Widths "Auto", "N*" and "N" pixels; star rows share the height left.
/// </summary>
public class Grid : Panel
{
	readonly List<string> columns = new(), rows = new();

	[Parameter] public RenderFragment? ColumnDefinitions { get; set; }
	[Parameter] public RenderFragment? RowDefinitions { get; set; }
	[Parameter] public RenderFragment? Content { get; set; }

	protected override string CssClass => "wl-grid";

	internal void AddDefinition(bool column, string size)
	{
		(column ? columns : rows).Add(size);
		Refresh();
	}

	protected override string ExtraStyle() => $"grid-template-columns:{Tracks(columns, true)};grid-template-rows:{Tracks(rows, false)};";

	static string Tracks(List<string> sizes, bool column) => sizes.Count == 0 ? Track("*", column) : string.Join(' ', sizes.Select(size => Track(size, column)));

	static string Track(string size, bool column)
	{
		if (size == "Auto")
			return "auto";
		if (!size.EndsWith('*'))
			return ValueHelper.Px(double.Parse(size, CultureInfo.InvariantCulture));
		var share = size.Length == 1 ? "1" : size[..^1];
		return column ? $"minmax(0,{share}fr)" : share + "fr";
	}

	protected override void RenderContent(RenderTreeBuilder builder) => RenderChildren(builder, content =>
	{
		content.AddContent(0, ColumnDefinitions);
		content.AddContent(1, RowDefinitions);
		content.AddContent(2, Content);
	});
}

/// <summary>
/// Docks its contents in order; the container marked IsLast fills the rest.
/// </summary>
public class DockPanel : Panel
{
	[Parameter] public bool LastChildFill { get; set; } = true;

	protected override string CssClass => LastChildFill ? "wl-dock" : "wl-dock wl-nofill";
}

public class StackPanel : Panel
{
	[Parameter] public Orientation Orientation { get; set; } = Orientation.Vertical;

	protected override string CssClass => "wl-stack";

	protected override string ExtraStyle() => Orientation == Orientation.Horizontal ? "flex-direction:row;" : "flex-direction:column;";
}

public class Border : FrameworkElement
{
	[Parameter] public string? BorderBrushColor { get; set; }
	[Parameter] public Thickness BorderThickness { get; set; }
	[Parameter] public CornerRadius CornerRadius { get; set; }
	[Parameter] public Thickness Padding { get; set; }

	protected override string CssClass => "wl-box";

	protected override string ExtraStyle() => $"border:solid {BorderBrushColor ?? "transparent"};border-width:{BorderThickness.ToCss()};border-radius:{ValueHelper.Px(CornerRadius.Radius)};padding:{Padding.ToCss()};";
}

/// <summary>
/// Auto and Visible scroll; a Disabled axis gives the content the viewport's size.
/// </summary>
public class ScrollViewer : FrameworkElement
{
	[Parameter] public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; } = ScrollBarVisibility.Disabled;
	[Parameter] public ScrollBarVisibility VerticalScrollBarVisibility { get; set; } = ScrollBarVisibility.Visible;
	[Parameter] public Thickness Padding { get; set; }

	protected override string CssClass => "wl-box";

	protected override string ExtraStyle() => $"overflow-x:{Overflow(HorizontalScrollBarVisibility)};overflow-y:{Overflow(VerticalScrollBarVisibility)};padding:{Padding.ToCss()};"
		+ (HorizontalScrollBarVisibility == ScrollBarVisibility.Disabled ? "" : "grid-template-columns:minmax(max-content,1fr);");

	static string Overflow(ScrollBarVisibility visibility) => visibility switch
	{
		ScrollBarVisibility.Auto => "auto",
		ScrollBarVisibility.Visible => "scroll",
		ScrollBarVisibility.Hidden => "hidden",
		_ => "visible",
	};
}

public class GroupBox : FrameworkElement
{
	[Parameter] public string? HeaderInit { get; set; }
	[Parameter] public Thickness Padding { get; set; }

	protected override string CssClass => "wl-group";

	protected override void RenderContent(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "wl-group-header");
		builder.AddContent(2, HeaderInit);
		builder.CloseElement();
		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "wl-box");
		builder.AddAttribute(5, "style", "padding:" + Padding.ToCss());
		RenderChildren(builder, ChildContent);
		builder.CloseElement();
	}
}

/// <summary>
/// A header that shows or hides its content on a click; it starts collapsed.
/// </summary>
public class Expander : FrameworkElement
{
	object? header;
	bool expanded;

	[Parameter] public string? HeaderBinding { get; set; }

	protected override void OnInitialized()
	{
		base.OnInitialized();
		Bind(HeaderBinding, value => header = value);
	}

	protected override void RenderContent(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "wl-expander-header");
		builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => expanded = !expanded));
		builder.AddContent(3, (expanded ? "▾ " : "▸ ") + header);
		builder.CloseElement();
		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "wl-box");
		builder.AddAttribute(6, "style", expanded ? "" : "display:none");
		RenderChildren(builder, ChildContent);
		builder.CloseElement();
	}
}

public class Separator : FrameworkElement
{
	[Parameter] public Orientation Orientation { get; set; }

	protected override string ExtraStyle() => Orientation == Orientation.Horizontal ? "height:1px;background:#a0a0a0;" : "width:1px;background:#a0a0a0;";
}
