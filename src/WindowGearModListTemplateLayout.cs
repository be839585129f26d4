/*
 * Renders a single list box for a power list and acts as the host for the element it produces. The
 * layout instance is cascaded to descendants and Body is emitted before the list. AddChild stores
 * the element as Root, and child-loaded notifications are passed on to Parent as loads of this
 * template.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;

namespace PgBuilder;

public class WindowGearModListTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    public FrameworkElement? Root { get; private set; }

    [Parameter]
    public IDataTemplateParent? Parent { get; set; }

    [Parameter]
    public object? DataContext { get; set; }

    [Parameter]
    public object? HostReference { get; set; }

    [Parameter]
    public int HostIndex { get; set; } = -1;

    /// <summary>
    /// Always returns false with a null child, so name lookups into this template never succeed.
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

    public void NotifyChildLoaded(FrameworkElement child)
    {
        Parent?.NotifyTemplateLoaded(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<WindowGearModListTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(3, Body);
            content.AddMarkupContent(4, "\r\n\r\n");
            // Items and the selected index are given as binding text naming AvailablePowerList and
            // AvailablePowerIndex, not as values.
            content.OpenComponent<ListBoxElement<object>>(5);
            content.AddAttribute(6, "ItemsSourceBinding", "{Binding Path=AvailablePowerList}");
            content.AddAttribute(7, "SelectedIndexBinding", "{Binding Path=AvailablePowerIndex}");
            // The list is flagged as both a drag-drop source and a drop target.
            content.AddAttribute(8, "IsDragDrop", true);
            content.AddAttribute(9, "IsDragDropTarget", true);
            content.AddAttribute(10, "ItemTemplateSelectorKey", "selPowerTemplate");
            // Uses the ScrollBarVisibility from WpfLayout.Blazor, written out in full, rather than
            // the WPF enum of the same name that the System.Windows.Controls import also brings
            // into scope.
            content.AddAttribute(11, "HorizontalScrollBarVisibility", WpfLayout.Blazor.ScrollBarVisibility.Disabled);
            content.AddAttribute(12, "Id", 186);
            content.AddAttribute(13, "ChildContent", (RenderFragment)(list =>
            {
                // The content element gets no attributes. Item appearance comes from the
                // selPowerTemplate selector key.
                list.OpenComponent<ListBoxContent<object>>(14);
                list.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
