/*
 * Lets the user set the priority and direction of each gear sort key in a dialog page, and
 * declares the page's resources and command bindings through a render tree. The constructor turns
 * GearSlot.SelectedSortOrder into one SortCriteria per SortType. The invert command flips one
 * entry, and Apply or Cancel set DialogResult before closing through the base class. Closing
 * raises Closed, which runs OnClose to encode Items back into SelectedSortOrder before an applied
 * close hands that list to the gear slots. Each Add helper wraps one keyed resource or binding in
 * its own render region.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;

using WpfLayout.Blazor;

namespace PgBuilder;

[Layout(typeof(GearFilterLayout))]
[Route("/GearFilter")]
public class GearFilterWindow : GearFilterWindowUI
{
	/// <summary>
	/// Rows in the priority order the user arranges; the constructor fills them once and OnClose
	/// reads them back.
	/// </summary>
	public override ObservableCollection<SortCriteria> Items { get; } = new();
	/// <summary>
	/// Encoded result written by OnClose: each entry is the SortType value plus one, negated when
	/// descending, so the sign carries the direction and zero never occurs.
	/// </summary>
	public List<int> SelectedSortOrder { get; } = new();
	[Inject] private Blazored.LocalStorage.ILocalStorageService LocalStorage { get; set; } = default!;
	public GearFilterWindow()
	{
		// Start with every defined SortType so that any type the saved order leaves out still gets
		// a row further down.
		var remaining = new List<SortType>();
		foreach (var sortType in Enum.GetValues<SortType>())
			remaining.Add(sortType);
		foreach (var sortOrder in GearSlot.SelectedSortOrder)
		{
			// Decodes one saved entry: -3 gives descending and SortType value 2, while 3 gives
			// ascending value 2. A 0 decodes to value -1, which, like any out-of-range value, is
			// not in remaining and is skipped.
			bool descending = sortOrder < 0;
			var sortType = (SortType)((sortOrder > 0 ? sortOrder : -sortOrder) - 1);
			// Removing the type from remaining means a repeated type keeps only its first position
			// and direction.
			if (remaining.Contains(sortType))
			{
				remaining.Remove(sortType);
				Items.Add(new SortCriteria(sortType, descending, this));
			}
		}
		// Types missing from the saved order follow in enum order and start descending, except
		// Name, which starts ascending.
		foreach (var sortType in remaining)
		{
			bool descending = sortType != SortType.Name;
			Items.Add(new SortCriteria(sortType, descending, this));
		}
	}
	/// <summary>
	/// The element that raised the command must be a FrameworkElement whose DataContext is a
	/// SortCriteria, or the casts throw.
	/// </summary>
	public override void OnInvertSortOrder(object sender, ExecutedRoutedEventArgs e)
	{
		var element = (FrameworkElement)e.OriginalSource;
		var sortCriteria = (SortCriteria)element.DataContext;
		sortCriteria.ToggleOrder();
	}
	/// <summary>
	/// Subscribed to Closed by the base constructor, so it runs on every close, whether applied,
	/// cancelled or unloaded. Clearing first stops a repeated close from appending twice. An entry
	/// at SortType value 2 marked descending becomes -3.
	/// </summary>
	public override void OnClose(object sender, EventArgs e)
	{
		SelectedSortOrder.Clear();
		foreach (var sortCriteria in Items)
		{
			int sortOrder = (int)sortCriteria.SortType + 1;
			if (sortCriteria.IsDescending)
				sortOrder = -sortOrder;
			SelectedSortOrder.Add(sortOrder);
		}
	}
	/// <summary>
	/// DialogResult has to be set before Close, which reads it to decide whether the new order is
	/// kept and saved.
	/// </summary>
	public override void OnApply(object sender, ExecutedRoutedEventArgs e)
	{
		DialogResult = true;
		Close();
	}
	public override void OnCancel(object sender, ExecutedRoutedEventArgs e)
	{
		DialogResult = false;
		Close();
	}
	/// <summary>
	/// Cascades this window to the page content so nested components can reach it, and sets the
	/// page title from Title.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<CascadingValue<GearFilterWindow>>(0);
		builder.AddAttribute(1, "Value", this);
		builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildPageContent);
		builder.CloseComponent();
		builder.OpenComponent<PageTitle>(3);
		builder.AddAttribute(4, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(0, Title)));
		builder.CloseComponent();
	}
	private static void BuildPageContent(RenderTreeBuilder builder)
	{
		builder.OpenComponent<Resources>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)BuildResources);
		builder.CloseComponent();
		builder.OpenComponent<CommandBindings>(2);
		builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildCommandBindings);
		builder.CloseComponent();
	}
	/// <summary>
	/// Declares every keyed resource the layout can look up. Lookups go by these key strings, so a
	/// renamed key must be renamed wherever it is used.
	/// </summary>
	internal static void BuildResources(RenderTreeBuilder builder)
	{
		// Only this converter names an assembly; the others pass none and get no Assembly
		// attribute.
		AddConverter(builder, 0, "convBooleanToObject", "BooleanToObjectConverter", "XamlConverterLibrary");
		AddConverter(builder, 1, "convSpecialValueTextToText", "SpecialValueTextToTextConverter");
		AddConverter(builder, 2, "convOtherEffectDoTToText", "OtherEffectDoTToTextConverter");
		AddConverter(builder, 3, "convBasicAttackToText", "BasicAttackToTextConverter");
		AddConverter(builder, 4, "convEnhancementPointsToText", "EnhancementPointsToTextConverter");
		AddConverter(builder, 5, "convIdToImageSource", "IdToImageSourceConverter");
		AddTemplateSelector(builder, 6, "selOtherEffectTemplate", "OtherEffectTemplateSelector");
		AddTemplateSelector(builder, 7, "selAbilitySmallTemplate", "AbilitySmallTemplateSelector");
		AddTemplateSelector(builder, 8, "selAbilityLargeTemplate", "AbilityLargeTemplateSelector");
		AddTemplateSelector(builder, 9, "selItemNameTemplate", "ItemNameTemplateSelector");
		AddTemplateSelector(builder, 10, "selPowerTemplate", "PowerTemplateSelector");
		AddTemplateSelector(builder, 11, "selSkillTemplate", "SkillTemplateSelector");
		// Each collection keeps its values in the order passed, so CollapsedVisible holds
		// Collapsed first and then Visible.
		AddVisibilities(builder, 12, "CollapsedVisible", Visibility.Collapsed, Visibility.Visible);
		AddVisibilities(builder, 13, "VisibleCollapsed", Visibility.Visible, Visibility.Collapsed);
		AddDoubles(builder, 14, "DisabledNormal", 0.3, 1.0);
		AddBrushes(builder, 15, "GreenRedWhite", "#90EE90FF", "#FF0000FF", "#FFFFFFFF");
		AddVisibilities(builder, 16, "HiddenVisible", Visibility.Hidden, Visibility.Visible);
		AddBrushes(builder, 17, "RedGreenWhite", "#FF0000FF", "#90EE90FF", "#FFFFFFFF");
		AddVisibilities(builder, 18, "VisibleHidden", Visibility.Visible, Visibility.Hidden);
		AddBrushes(builder, 19, "WhiteGreen", "#FFFFFFFF", "#90EE90FF");
		AddImage(builder, 20, "imgAscending", "ascending.png");
		AddImage(builder, 21, "imgBasicAttack", "basic_attack.png");
		AddImage(builder, 22, "imgDescending", "descending.png");
		AddImage(builder, 23, "imgLeftArrow", "left_arrow.png");
		AddImage(builder, 24, "imgLeftArrowDisabled", "left_arrow_disabled.png");
		AddImage(builder, 25, "imgProperty", "property.png");
		AddImage(builder, 26, "imgRightArrow", "right_arrow.png");
		AddImage(builder, 27, "imgRightArrowDisabled", "right_arrow_disabled.png");
		AddToolTip(builder, 28, "AbilitySmallViewToolTip", "AbilityCompleteImageTemplate");
		AddToolTip(builder, 29, "PlayAbilityToolTip", "AbilityCompleteImageTemplate");
		AddToolTip(builder, 30, "EffectToolTip", "EffectToolTipTemplate");
		AddToolTip(builder, 31, "FullItemToolTip", "FullItemToolTipTemplate");
	}
	/// <summary>
	/// Handler names are plain strings and must match the handler methods declared abstract in the
	/// base class.
	/// </summary>
	private static void BuildCommandBindings(RenderTreeBuilder builder)
	{
		AddCommandBinding(builder, 0, "InvertSortOrderCommand", "OnInvertSortOrder");
		AddCommandBinding(builder, 1, "ApplyCommand", "OnApply");
		AddCommandBinding(builder, 2, "CancelCommand", "OnCancel");
	}
	/// <summary>
	/// Opening a region lets the inner sequence numbers restart at 0 for every call without
	/// clashing with the other resources. All converters are placed under the Converters namespace.
	/// </summary>
	private static void AddConverter(RenderTreeBuilder builder, int sequence, string key, string typeName, string? assembly = null)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<Converter>(0);
		builder.AddAttribute(1, "Key", key);
		builder.AddAttribute(2, "TypeName", typeName);
		builder.AddAttribute(3, "Namespace", "Converters");
		if (assembly != null)
			builder.AddAttribute(4, "Assembly", assembly);
		builder.CloseComponent();
		builder.CloseRegion();
	}
	private static void AddTemplateSelector(RenderTreeBuilder builder, int sequence, string key, string typeName)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<TemplateSelector>(0);
		builder.AddAttribute(1, "Key", key);
		builder.AddAttribute(2, "TypeName", typeName);
		builder.AddAttribute(3, "Namespace", "Selectors");
		builder.CloseComponent();
		builder.CloseRegion();
	}
	/// <summary>
	/// Builds one CompositeCollection under the key, with one item per value in argument order; the
	/// lambda captures values and runs when the child content renders.
	/// </summary>
	private static void AddVisibilities(RenderTreeBuilder builder, int sequence, string key, params Visibility[] values)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<CompositeCollection>(0);
		builder.AddAttribute(1, "Key", key);
		builder.AddAttribute(2, "ChildContent", (RenderFragment)(itemsBuilder =>
		{
			foreach (var value in values)
			{
				itemsBuilder.OpenComponent<CollectionItemVisibility>(0);
				itemsBuilder.AddAttribute(1, "Content", value);
				itemsBuilder.CloseComponent();
			}
		}));
		builder.CloseComponent();
		builder.CloseRegion();
	}
	private static void AddDoubles(RenderTreeBuilder builder, int sequence, string key, params double[] values)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<CompositeCollection>(0);
		builder.AddAttribute(1, "Key", key);
		builder.AddAttribute(2, "ChildContent", (RenderFragment)(itemsBuilder =>
		{
			foreach (var value in values)
			{
				itemsBuilder.OpenComponent<CollectionItemDouble>(0);
				itemsBuilder.AddAttribute(1, "Content", value);
				itemsBuilder.CloseComponent();
			}
		}));
		builder.CloseComponent();
		builder.CloseRegion();
	}
	/// <summary>
	/// Colors are stored as text on each item's Color attribute, one item per string, in argument
	/// order.
	/// </summary>
	private static void AddBrushes(RenderTreeBuilder builder, int sequence, string key, params string[] colors)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<CompositeCollection>(0);
		builder.AddAttribute(1, "Key", key);
		builder.AddAttribute(2, "ChildContent", (RenderFragment)(itemsBuilder =>
		{
			foreach (var color in colors)
			{
				itemsBuilder.OpenComponent<CollectionItemBrush>(0);
				itemsBuilder.AddAttribute(1, "Color", color);
				itemsBuilder.CloseComponent();
			}
		}));
		builder.CloseComponent();
		builder.CloseRegion();
	}
	private static void AddImage(RenderTreeBuilder builder, int sequence, string key, string uriSource)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<BitmapImage>(0);
		builder.AddAttribute(1, "Key", key);
		builder.AddAttribute(2, "UriSource", uriSource);
		builder.CloseComponent();
		builder.CloseRegion();
	}
	/// <summary>
	/// The tooltip content is bound to the DataContext of the element it is placed on, and its
	/// template is the resource named by contentTemplateKey.
	/// </summary>
	private static void AddToolTip(RenderTreeBuilder builder, int sequence, string key, string contentTemplateKey)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<ToolTip>(0);
		builder.AddAttribute(1, "Key", key);
		builder.AddAttribute(2, "ContentBinding", "{Binding Path=PlacementTarget.DataContext}");
		builder.AddAttribute(3, "ContentTemplateKey", contentTemplateKey);
		builder.CloseComponent();
		builder.CloseRegion();
	}
	/// <summary>
	/// executed is the name of a page method; the base class's AddCommandBinding passes each
	/// binding together with this page to CommandBindingTree.
	/// </summary>
	private static void AddCommandBinding(RenderTreeBuilder builder, int sequence, string commandKey, string executed)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<CommandBinding>(0);
		builder.AddAttribute(1, "CommandKey", commandKey);
		builder.AddAttribute(2, "Executed", executed);
		builder.CloseComponent();
		builder.CloseRegion();
	}
}
