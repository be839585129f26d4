/*
 * Builds a Blazor layout for character settings. It renders the page body and then a "Character"
 * group box holding a two-row grid: a three-state checkbox bound to IsFairyCharacterState, and a
 * labelled text box bound to LoreLevelString. The component cascades itself to its descendants and
 * acts as their framework-element parent. It keeps the registered child as Root and forwards that
 * child's load notice to Parent. BuildRenderTree lays out the outer structure and hands each grid
 * row to a private builder method.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net.Http.Json;
using PgObjects;
using static System.Net.WebRequestMethods;
using CustomControls;

namespace PgBuilder;

public class WindowSettingCharacterTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    [Parameter]
    public WpfLayout.Blazor.IDataTemplateParent Parent { get; set; }
    [Parameter]
    public object DataContext { get; set; }
    /// <summary>
    /// Null until a child calls AddChild, so code reading Root before the child registers sees
    /// nothing.
    /// </summary>
    public FrameworkElement Root { get; private set; }
    [Parameter]
    public object HostReference { get; set; }
    [Parameter]
    public int HostIndex { get; set; } = -1;

    #region IFrameworkElementParent members
    /// <summary>
    /// Always reports a miss: child is set to null and false is returned, so name lookups never
    /// resolve through this layout.
    /// </summary>
    public bool FindChildByName(string name, out FrameworkElement child)
    {
        child = default;
        return false;
    }

    /// <summary>
    /// Each call overwrites Root, so only the most recently added child is kept.
    /// </summary>
    public void AddChild(FrameworkElement child)
    {
        Root = child;
    }

    /// <summary>
    /// Visibility changes from the child are accepted and ignored.
    /// </summary>
    public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
    {
    }

    /// <summary>
    /// The null-conditional call skips the notice when no Parent is set. The layout passes itself
    /// rather than the loaded child, so Parent learns which template finished.
    /// </summary>
    public void NotifyChildLoaded(FrameworkElement child)
    {
        Parent?.NotifyTemplateLoaded(this);
    }
    #endregion

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The cascading value makes this layout instance available to any descendant that declares
        // a cascading parameter of this type.
        builder.OpenComponent<CascadingValue<WindowSettingCharacterTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(layout =>
        {
            // Body is emitted before the group box, so routed page content renders above the
            // Character section.
            layout.AddContent(3, Body);
            layout.AddMarkupContent(4, "\r\n\r\n");
            layout.OpenComponent<GroupBox>(5);
            layout.AddAttribute(6, "HeaderInit", "Character");
            layout.AddAttribute(7, "BackgroundColor", "#FFFFFFFF");
            // Id values are fixed integers, distinct across this layout (247 through 256).
            layout.AddAttribute(8, "Id", 247);
            layout.AddAttribute(9, "ChildContent", (RenderFragment)(groupBox =>
            {
                groupBox.OpenComponent<Grid>(10);
                groupBox.AddAttribute(11, "Id", 248);
                // Declares exactly two rows with no size attributes, matching the Row 0 and Row 1
                // GridContent entries below.
                groupBox.AddAttribute(12, "RowDefinitions", (RenderFragment)(rows =>
                {
                    rows.OpenComponent<WpfLayout.Blazor.RowDefinition>(13);
                    rows.CloseComponent();
                    rows.AddMarkupContent(14, "\r\n            ");
                    rows.OpenComponent<WpfLayout.Blazor.RowDefinition>(15);
                    rows.CloseComponent();
                }));
                groupBox.AddAttribute(16, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<GridContent>(17);
                    content.AddAttribute(18, "Row", 0);
                    content.AddAttribute(19, "Padding", new Thickness(5d));
                    // The method group is converted to a RenderFragment, so BuildFairyCharacterRow
                    // writes directly into this GridContent's builder. Its sequence numbers
                    // continue from 21 so every literal stays unique in this component.
                    content.AddAttribute(20, "ChildContent", (RenderFragment)BuildFairyCharacterRow);
                    content.CloseComponent();
                    content.AddMarkupContent(37, "\r\n            ");
                    content.OpenComponent<GridContent>(38);
                    content.AddAttribute(39, "Row", 1);
                    content.AddAttribute(40, "Padding", new Thickness(5d));
                    // Same pattern for the second row: BuildLoreLevelRow's sequence numbers start
                    // at 42, after the 37 to 41 used here.
                    content.AddAttribute(41, "ChildContent", (RenderFragment)BuildLoreLevelRow);
                    content.CloseComponent();
                }));
                groupBox.CloseComponent();
            }));
            layout.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildFairyCharacterRow(RenderTreeBuilder row)
    {
        row.OpenComponent<Grid>(21);
        row.AddAttribute(22, "Id", 249);
        // Stretches across the row width while staying pinned to the top of its cell.
        row.AddAttribute(23, "Alignment", new WpfLayout.Blazor.Alignment(WpfLayout.Blazor.HorizontalAlignment.Stretch, WpfLayout.Blazor.VerticalAlignment.Top));
        row.AddAttribute(24, "Margin", new Thickness(5d));
        row.AddAttribute(25, "Content", (RenderFragment)(cells =>
        {
            cells.OpenComponent<GridContent>(26);
            cells.AddAttribute(27, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<ThreeStateCheckBox>(28);
                // The binding is passed as a text expression. Mode=TwoWay means toggling the
                // checkbox writes back to IsFairyCharacterState on the data context.
                cell.AddAttribute(29, "IsCheckedBinding", "{Binding Path=IsFairyCharacterState, Mode=TwoWay}");
                cell.AddAttribute(30, "Text", "Fairy Character");
                cell.AddAttribute(31, "Id", 250);
                cell.CloseComponent();
            }));
            cells.CloseComponent();
            cells.AddMarkupContent(32, "\r\n                        ");
            cells.OpenComponent<GridContent>(33);
            cells.AddAttribute(34, "ChildContent", (RenderFragment)(cell =>
            {
                // Gets only an Id, with no binding or text.
                cell.OpenComponent<InitControl>(35);
                cell.AddAttribute(36, "Id", 251);
                cell.CloseComponent();
            }));
            cells.CloseComponent();
        }));
        row.CloseComponent();
    }

    /// <summary>
    /// Builds a dock panel with a "Lore Level:" label docked left and a small grid holding the text
    /// box beside it.
    /// </summary>
    private void BuildLoreLevelRow(RenderTreeBuilder row)
    {
        row.OpenComponent<DockPanel>(42);
        row.AddAttribute(43, "Id", 252);
        // Bottom alignment keeps this row against the lower edge of its cell, unlike the
        // top-aligned first row.
        row.AddAttribute(44, "Alignment", new WpfLayout.Blazor.Alignment(WpfLayout.Blazor.HorizontalAlignment.Stretch, WpfLayout.Blazor.VerticalAlignment.Bottom));
        row.AddAttribute(45, "Margin", new Thickness(5d));
        row.AddAttribute(46, "ChildContent", (RenderFragment)(dock =>
        {
            dock.OpenComponent<DockPanelContent>(47);
            dock.AddAttribute(48, "Dock", "Left");
            dock.AddAttribute(49, "ChildContent", (RenderFragment)(left =>
            {
                left.OpenComponent<DockPanelContainer>(50);
                left.AddAttribute(51, "ChildContent", (RenderFragment)(label =>
                {
                    label.OpenComponent<TextBlock>(52);
                    label.AddAttribute(53, "TextInit", "Lore Level:");
                    label.AddAttribute(54, "Id", 253);
                    label.AddAttribute(55, "Alignment", new WpfLayout.Blazor.Alignment(WpfLayout.Blazor.HorizontalAlignment.Stretch, WpfLayout.Blazor.VerticalAlignment.Center));
                    label.CloseComponent();
                }));
                left.CloseComponent();
                left.AddMarkupContent(56, "\r\n                        ");
                left.OpenComponent<DockPanelContent>(57);
                // The field container uses Dock "None" and IsLast true, unlike the left-docked
                // label container.
                left.AddAttribute(58, "Dock", "None");
                left.AddAttribute(59, "ChildContent", (RenderFragment)(fill =>
                {
                    fill.OpenComponent<DockPanelContainer>(60);
                    fill.AddAttribute(61, "IsLast", true);
                    // Left-only padding of 5 separates the field from the label. The grid inside
                    // adds another 5 left margin, so the gap totals 10.
                    fill.AddAttribute(62, "Padding", new Thickness(5d, 0d, 0d, 0d));
                    fill.AddAttribute(63, "ChildContent", (RenderFragment)(field =>
                    {
                        field.OpenComponent<Grid>(64);
                        field.AddAttribute(65, "Id", 254);
                        field.AddAttribute(66, "Alignment", new WpfLayout.Blazor.Alignment(WpfLayout.Blazor.HorizontalAlignment.Stretch, WpfLayout.Blazor.VerticalAlignment.Center));
                        field.AddAttribute(67, "Margin", new Thickness(5d, 0d, 0d, 0d));
                        // The first size value is fixed at 50 and the second is NaN, which leaves
                        // that dimension without an explicit value.
                        field.AddAttribute(68, "Dimension", new WpfLayout.Blazor.Dimension(50d, double.NaN));
                        field.AddAttribute(69, "Content", (RenderFragment)(cells =>
                        {
                            cells.OpenComponent<GridContent>(70);
                            cells.AddAttribute(71, "ChildContent", (RenderFragment)(cell =>
                            {
                                cell.OpenComponent<TextBox>(72);
                                // No Mode is given, so this binding uses whatever default mode the
                                // binding system applies to TextBox text.
                                cell.AddAttribute(73, "TextBinding", "{Binding Path=LoreLevelString}");
                                cell.AddAttribute(74, "Id", 255);
                                cell.CloseComponent();
                            }));
                            cells.CloseComponent();
                            cells.AddMarkupContent(75, "\r\n                                        ");
                            cells.OpenComponent<GridContent>(76);
                            cells.AddAttribute(77, "ChildContent", (RenderFragment)(cell =>
                            {
                                // A second InitControl with only an Id sits in the field grid's
                                // second cell, mirroring the one in the first row.
                                cell.OpenComponent<InitControl>(78);
                                cell.AddAttribute(79, "Id", 256);
                                cell.CloseComponent();
                            }));
                            cells.CloseComponent();
                        }));
                        field.CloseComponent();
                    }));
                    fill.CloseComponent();
                }));
                left.CloseComponent();
            }));
            dock.CloseComponent();
        }));
        row.CloseComponent();
    }
}
