/*
 * Renders a fixed Blazor tree for a template with a command button followed by a combo box, and
 * acts as the host and parent those rendered elements report back to. Rendering cascades this
 * layout instance to its descendants, emits Body, then the dock layout. The element passed to
 * AddChild becomes Root. Each child-loaded notification is passed on to Parent as a load of this
 * template.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;

namespace PgBuilder;

public class WindowGearItemSelectionTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    /// <summary>
    /// Holds the element most recently given to AddChild. It stays null until then, and a later
    /// call replaces an earlier one.
    /// </summary>
    public FrameworkElement? Root { get; private set; }

    [Parameter]
    public IDataTemplateParent? Parent { get; set; }

    [Parameter]
    public object? DataContext { get; set; }

    [Parameter]
    public object? HostReference { get; set; }

    /// <summary>
    /// Defaults to -1 when the host supplies no index.
    /// </summary>
    [Parameter]
    public int HostIndex { get; set; } = -1;

    /// <summary>
    /// Never finds anything by name: the out value is always null and the result always false, so
    /// callers cannot look up elements inside this template.
    /// </summary>
    public bool FindChildByName(string name, out FrameworkElement? child)
    {
        child = null;
        return false;
    }

    public void AddChild(FrameworkElement child)
    {
        Root = child;
    }

    public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
    {
    }

    /// <summary>
    /// Ignores which child loaded and reports this layout instead. When Parent is null the
    /// notification is dropped.
    /// </summary>
    public void NotifyChildLoaded(FrameworkElement child)
    {
        Parent?.NotifyTemplateLoaded(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Wrapping everything in a CascadingValue of this type lets nested components that declare
        // a matching cascading parameter get this layout instance.
        builder.OpenComponent<CascadingValue<WindowGearItemSelectionTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        // Sequence numbers are literals that rise in source order through all nested fragments.
        // Blazor's diff matches frames by these numbers, so a new element needs fresh, ordered
        // numbers rather than reused ones.
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(3, Body);
            content.AddMarkupContent(4, "\r\n\r\n");
            content.OpenComponent<DockPanel>(5);
            content.AddAttribute(6, "Id", 140);
            content.AddAttribute(7, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenComponent<DockPanelContent>(8);
                panel.AddAttribute(9, "Dock", "Left");
                panel.AddAttribute(10, "ChildContent", (RenderFragment)(left =>
                {
                    left.OpenComponent<DockPanelContainer>(11);
                    left.AddAttribute(12, "ChildContent", (RenderFragment)(filter =>
                    {
                        filter.OpenComponent<Button>(13);
                        // The button is described only by command, image and Id keys, with a fixed
                        // 24 by 24 size.
                        filter.AddAttribute(14, "CommandKey", "FilterGearCommand");
                        filter.AddAttribute(15, "ImageKey", "imgProperty");
                        filter.AddAttribute(16, "Id", 141);
                        filter.AddAttribute(17, "Dimension", new Dimension(24, 24));
                        filter.CloseComponent();
                    }));
                    left.CloseComponent();
                    left.AddMarkupContent(18, "\r\n        ");
                    left.OpenComponent<DockPanelContent>(19);
                    left.AddAttribute(20, "Dock", "None");
                    left.AddAttribute(21, "ChildContent", (RenderFragment)(fill =>
                    {
                        fill.OpenComponent<DockPanelContainer>(22);
                        fill.AddAttribute(23, "IsLast", true);
                        // Thickness takes left, top, right, bottom, so this pads only the left by
                        // 5. The combo box below adds its own left margin of 5 on top of it.
                        fill.AddAttribute(24, "Padding", new Thickness(5, 0, 0, 0));
                        fill.AddAttribute(25, "ChildContent", (RenderFragment)(selection =>
                        {
                            selection.OpenComponent<ComboBoxElement<object>>(26);
                            // Items and selection are passed as binding text naming ItemList and
                            // SelectedItemIndex, not as values, so this component never reads the
                            // data context itself.
                            selection.AddAttribute(27, "ItemsSourceBinding", "{Binding Path=ItemList}");
                            selection.AddAttribute(28, "SelectedIndexBinding", "{Binding Path=SelectedItemIndex}");
                            selection.AddAttribute(29, "ItemTemplateSelectorKey", "selItemNameTemplate");
                            selection.AddAttribute(30, "Id", 142);
                            selection.AddAttribute(31, "ToolTipKey", "FullItemToolTip");
                            selection.AddAttribute(32, "Margin", new Thickness(5, 0, 0, 0));
                            selection.AddAttribute(33, "ChildContent", (RenderFragment)(items =>
                            {
                                // This content element gets no attributes or children. How items
                                // look comes from the template selector key set above.
                                items.OpenComponent<ComboBoxContent<object>>(34);
                                items.CloseComponent();
                            }));
                            selection.CloseComponent();
                        }));
                        fill.CloseComponent();
                    }));
                    left.CloseComponent();
                }));
                panel.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
