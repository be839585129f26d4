// Stand-in for the WPF-style layout library's element base: data context, margin, alignment,
// size, visibility, tooltip and context menu, rendered as a div.
using System.Text;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using WpfLayout.Blazor;

namespace System.Windows;

public abstract class FrameworkElement : ComponentBase, IFrameworkElementParent, IDataTemplateParent, IDisposable
{
	readonly List<IDisposable> bindings = new();
	readonly Dictionary<string, object?> lastParameters = new();
	bool skipRender;
	object? visibility;
	Binding<object?>? contextMenu;
	ContextMenu? openMenu;
	(double X, double Y) menuAt;
	(double X, double Y)? toolTipAt;

	[CascadingParameter] public IFrameworkElementParent? ParentElement { get; set; }
	[CascadingParameter] public IDataTemplateHost? Host { get; set; }
	[CascadingParameter] public ILayout? Layout { get; set; }

	[Parameter] public int Id { get; set; }
	[Parameter] public Thickness Margin { get; set; }
	[Parameter] public Alignment? Alignment { get; set; }
	[Parameter] public Dimension? Dimension { get; set; }
	[Parameter] public string? BackgroundColor { get; set; }
	[Parameter] public string? VisibilityBinding { get; set; }
	[Parameter] public Visibility VisibilityInit { get; set; }
	[Parameter] public Visibility? VisibilityFallbackValue { get; set; }
	[Parameter] public string? ToolTipKey { get; set; }
	[Parameter] public string? ContextMenuBinding { get; set; }
	[Parameter] public bool IsHitTestVisible { get; set; } = true;
	[Parameter] public RenderFragment? ChildContent { get; set; }

	/// <summary>
	/// That of the nearest template host, else the layout's: the page.
	/// </summary>
	public object? DataContext => Host != null ? Host.DataContext : Layout?.DataContext;

	public Visibility Visibility => VisibilityBinding == null ? VisibilityInit : visibility as Visibility? ?? VisibilityFallbackValue ?? Visibility.Visible;

	protected virtual string CssClass => "";

	protected virtual string ExtraStyle() => "";

	/// <summary>
	/// Renders again for a parent's render only when a parameter changed.
	/// </summary>
	public override async Task SetParametersAsync(ParameterView parameters)
	{
		skipRender = true;
		foreach (var parameter in parameters)
			if (!lastParameters.TryGetValue(parameter.Name, out var value) || !Equals(value, parameter.Value))
			{
				lastParameters[parameter.Name] = parameter.Value;
				skipRender = false;
			}
		await base.SetParametersAsync(parameters);
		skipRender = false;
	}

	protected override bool ShouldRender() => !skipRender;

	protected override void OnInitialized()
	{
		ParentElement?.AddChild(this);
		Bind(VisibilityBinding, value =>
		{
			visibility = value;
			ParentElement?.NotifyChildVisibilityChanged(this, false);
		});
		if (ContextMenuBinding != null)
			bindings.Add(contextMenu = new Binding<object?>(this, DataContext, ContextMenuBinding, _ => { }));
	}

	protected override void OnAfterRender(bool firstRender)
	{
		if (firstRender)
			ParentElement?.NotifyChildLoaded(this);
	}

	/// <summary>
	/// Binds a binding string of this element against its data context, or the source given.
	/// </summary>
	protected Binding<object?>? Bind(string? text, Action<object?> write, object? source = null)
	{
		if (string.IsNullOrWhiteSpace(text))
			return null;
		// The source is taken once, when the element starts; a later change of the data context
		// does not rebind, unlike WPF, where bindings follow a new DataContext.
		var binding = new Binding<object?>(this, source ?? DataContext, text, write);
		bindings.Add(binding);
		binding.UpdateTarget();
		return binding;
	}

	/// <summary>
	/// Writes a value the user chose back to the source, then reads back what the source kept.
	/// </summary>
	protected static void WriteBack(Binding<object?>? binding, object? value)
	{
		binding?.UpdateSource(value);
		binding?.UpdateTarget();
	}

	internal void Refresh() => _ = InvokeAsync(StateHasChanged);

	/// <summary>
	/// An image resource's key, an image resource or a path to the image.
	/// </summary>
	protected string? ImageUri(object? source) => source switch
	{
		BitmapImage image => image.UriSource,
		string key when ResourceTree.FindResource(this, key) is BitmapImage image => image.UriSource,
		string path => path,
		_ => null,
	};

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "wl " + CssClass + (Visibility == Visibility.Collapsed ? " wl-collapsed" : ""));
		builder.AddAttribute(2, "style", Style());
		builder.AddAttribute(3, "data-id", Id);
		if (ToolTipKey != null)
		{
			// The tooltip appears as soon as the pointer enters and stays until it leaves, with no
			// show delay or timeout, unlike a WPF ToolTip.
			builder.AddAttribute(4, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, e => toolTipAt = (e.ClientX, e.ClientY)));
			builder.AddAttribute(5, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, () => toolTipAt = null));
		}
		if (contextMenu != null)
		{
			builder.AddAttribute(6, "oncontextmenu", EventCallback.Factory.Create<MouseEventArgs>(this, OpenContextMenu));
			builder.AddEventPreventDefaultAttribute(7, "oncontextmenu", true);
			builder.AddEventStopPropagationAttribute(8, "oncontextmenu", true);
		}
		builder.OpenRegion(9);
		RenderContent(builder);
		builder.CloseRegion();
		if (toolTipAt is { } at && ResourceTree.FindResource(this, ToolTipKey!) is ToolTip toolTip)
		{
			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "wl-popup wl-tooltip");
			builder.AddAttribute(12, "style", $"left:{ValueHelper.Px(at.X + 12)};top:max(0px,min({ValueHelper.Px(at.Y + 12)},calc(100vh - 360px)))");
			RenderTemplate(builder, 13, toolTip.ContentTemplateKey, null, toolTip.ContentFor(this), -1);
			builder.CloseElement();
		}
		if (openMenu != null)
			RenderContextMenu(builder, openMenu);
		builder.CloseElement();
	}

	protected virtual void RenderContent(RenderTreeBuilder builder) => RenderChildren(builder, ChildContent);

	/// <summary>
	/// Renders child elements, which take this element as their parent.
	/// </summary>
	protected void RenderChildren(RenderTreeBuilder builder, RenderFragment? content)
	{
		builder.OpenComponent<CascadingValue<FrameworkElement>>(0);
		builder.AddComponentParameter(1, "Value", this);
		builder.AddComponentParameter(2, "IsFixed", true);
		builder.AddComponentParameter(3, "ChildContent", content);
		builder.CloseComponent();
	}

	/// <summary>
	/// Renders the template of a key, or of the key a selector picks, for a data context.
	/// </summary>
	protected void RenderTemplate(RenderTreeBuilder builder, int sequence, string? key, string? selectorKey, object? dataContext, int index)
	{
		if (selectorKey != null)
			key = (ResourceTree.FindResource(this, selectorKey) as TemplateSelector)?.Instance?.SelectTemplate(dataContext, this);
		var anchor = (object?)Host ?? Layout;
		if (key == null || anchor == null || ResourceTree.FindTemplate(anchor.GetType(), key) is not { } type)
			return;
		builder.OpenComponent(sequence, type);
		builder.SetKey((dataContext, index));
		builder.AddComponentParameter(sequence + 1, "Parent", this);
		builder.AddComponentParameter(sequence + 2, "DataContext", dataContext);
		builder.AddComponentParameter(sequence + 3, "HostReference", dataContext);
		builder.AddComponentParameter(sequence + 4, "HostIndex", index);
		builder.CloseComponent();
	}

	/// <summary>
	/// A backdrop under a popup closes it on any click outside.
	/// </summary>
	protected void RenderBackdrop(RenderTreeBuilder builder, int sequence, Action close)
	{
		builder.OpenElement(sequence, "div");
		builder.AddAttribute(sequence + 1, "class", "wl-backdrop");
		builder.AddAttribute(sequence + 2, "onclick", EventCallback.Factory.Create(this, close));
		builder.AddAttribute(sequence + 3, "oncontextmenu", EventCallback.Factory.Create(this, close));
		builder.AddEventPreventDefaultAttribute(sequence + 4, "oncontextmenu", true);
		builder.AddEventStopPropagationAttribute(sequence + 5, "onclick", true);
		builder.CloseElement();
	}

	void OpenContextMenu(MouseEventArgs e)
	{
		openMenu = contextMenu?.Evaluate() as ContextMenu is { Items.Count: > 0 } menu ? menu : null;
		menuAt = (e.ClientX, e.ClientY);
	}

	void RenderContextMenu(RenderTreeBuilder builder, ContextMenu menu)
	{
		RenderBackdrop(builder, 20, () => openMenu = null);
		builder.OpenElement(30, "div");
		builder.AddAttribute(31, "class", "wl-popup wl-menu");
		builder.AddAttribute(32, "style", $"left:{ValueHelper.Px(menuAt.X)};top:{ValueHelper.Px(menuAt.Y)}");
		foreach (var item in menu.Items)
		{
			builder.OpenElement(33, "div");
			builder.AddAttribute(34, "class", "wl-menuitem");
			builder.AddAttribute(35, "onclick", EventCallback.Factory.Create(this, () =>
			{
				openMenu = null;
				item.Run();
			}));
			builder.AddEventStopPropagationAttribute(36, "onclick", true);
			builder.AddContent(37, item.Header);
			builder.CloseElement();
		}
		builder.CloseElement();
	}

	string Style()
	{
		var style = new StringBuilder(ExtraStyle());
		if (Margin != default)
			style.Append("margin:").Append(Margin.ToCss()).Append(';');
		if (Alignment != null)
			style.Append("justify-self:").Append(ValueHelper.Css(Alignment.Horizontal)).Append(";align-self:").Append(ValueHelper.Css(Alignment.Vertical)).Append(';');
		style.Append(Dimension?.ToCss());
		if (BackgroundColor != null)
			style.Append("background:").Append(BackgroundColor).Append(';');
		if (Visibility == Visibility.Hidden)
			style.Append("visibility:hidden;");
		if (!IsHitTestVisible)
			style.Append("pointer-events:none;");
		if (ParentElement is ILayout)
			style.Append("height:100%;");
		return style.ToString();
	}

	public bool FindChildByName(string name, out FrameworkElement? child)
	{
		child = null;
		return false;
	}

	public void AddChild(FrameworkElement child)
	{
	}

	public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
	{
	}

	public void NotifyChildLoaded(FrameworkElement child)
	{
	}

	public void NotifyTemplateLoaded(IDataTemplateHost host)
	{
	}

	public virtual void Dispose() => bindings.ForEach(binding => binding.Dispose());
}
