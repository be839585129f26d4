/*
 * Renders, as a Blazor layout, the large view of an item: a Grid whose single padded cell holds a
 * ContentControl. That control shows SelectedItem through the "FullItemTemplate" template and
 * takes its context menu from ItemContextMenu. The host members behave like those of the other
 * template layouts. AddChild keeps the last element as Root, name lookup never finds a child, and
 * child loads are reported to Parent.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;

namespace PgBuilder;

public class ItemLargeViewTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    [Parameter] public IDataTemplateParent Parent { get; set; }
    [Parameter] public object DataContext { get; set; }
    [Parameter] public object HostReference{ get; set; }
    [Parameter] public int HostIndex { get; set; } = -1;
    public FrameworkElement Root { get; private set; }
    
    public bool FindChildByName(string name, out FrameworkElement child)
    {
        child = null;
        return false;
    }
    
    public void AddChild(FrameworkElement child)
    {
        Root = child;
    }
    
    public void NotifyChildVisibilityChanged(FrameworkElement child, bool force) {  }
    
    /// <summary>
    /// Nothing is reported when Parent is null. Otherwise Parent receives this host instance.
    /// </summary>
    public void NotifyChildLoaded(FrameworkElement child) { Parent?.NotifyTemplateLoaded(this); }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // This instance is cascaded to every descendant that asks for this layout type.
        builder.OpenComponent<CascadingValue<ItemLargeViewTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(layout =>
        {
            layout.AddContent(3, Body);
            layout.AddMarkupContent(4, "\r\n\r\n");
            layout.OpenComponent<Grid>(5);
            layout.AddAttribute(6, "Id", 205);
            // Grid takes its children through a "Content" fragment, not "ChildContent".
            layout.AddAttribute(7, "Content", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridContent>(8);
                // Thickness(5, 0, 5, 0) adds 5 on the left and right and nothing above or below.
                // The ContentControl's Margin repeats it.
                grid.AddAttribute(9, "Padding", new Thickness(5, 0, 5, 0));
                grid.AddAttribute(10, "ChildContent", (RenderFragment)(cell =>
                {
                    cell.OpenComponent<ContentControl>(11);
                    // The bound SelectedItem is rendered through the template registered under
                    // "FullItemTemplate".
                    cell.AddAttribute(12, "ContentBinding", "{Binding Path=SelectedItem}");
                    cell.AddAttribute(13, "ContentTemplateKey", "FullItemTemplate");
                    cell.AddAttribute(14, "Id", 206);
                    // The context menu comes from a binding as well, so it follows
                    // ItemContextMenu.
                    cell.AddAttribute(15, "ContextMenuBinding", "{Binding Path=ItemContextMenu}");
                    cell.AddAttribute(16, "Margin", new Thickness(5, 0, 5, 0));
                    cell.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            layout.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
