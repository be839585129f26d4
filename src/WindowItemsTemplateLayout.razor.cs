/*
 * Blazor layout hosting a data template that renders its Body and then a ScrollViewer with
 * automatic scroll bars in both directions around a two-row Grid. Each row holds an items control
 * of GearSlot items, the first bound to GearSlot1List and the second to GearSlot2List, both
 * drawing items through the template key ItemLargeViewTemplate and stacking them vertically. A
 * CascadingValue exposes this instance to everything inside it; AddChild keeps the last element it
 * is given as Root, and NotifyChildLoaded forwards the load to Parent if one is set.
 */
using System.Windows;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;
using Controls = System.Windows.Controls;

namespace PgBuilder;

public class WindowItemsTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    [Parameter] public IDataTemplateParent Parent { get; set; }

    [Parameter] public object DataContext { get; set; }

    public FrameworkElement Root { get; private set; }

    [Parameter] public object HostReference { get; set; }

    [Parameter] public int HostIndex { get; set; } = -1;

    /// <summary>
    /// Never finds a child: child is null and the result false for any name.
    /// </summary>
    public bool FindChildByName(string name, out FrameworkElement child)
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
        // Sequence numbers in this method are literal and distinct, from 0 to 41, which the Blazor
        // render tree diff relies on; new elements need fresh numbers rather than reused ones.
        builder.OpenComponent<CascadingValue<WindowItemsTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(3, Body);
            content.AddMarkupContent(4, "\r\n\r\n");
            content.OpenComponent<Controls.ScrollViewer>(5);
            // Both scroll bar settings use the WpfLayout.Blazor ScrollBarVisibility enum.
            content.AddAttribute(6, "HorizontalScrollBarVisibility", WpfLayout.Blazor.ScrollBarVisibility.Auto);
            content.AddAttribute(7, "VerticalScrollBarVisibility", WpfLayout.Blazor.ScrollBarVisibility.Auto);
            content.AddAttribute(8, "Id", 230);
            content.AddAttribute(9, "ChildContent", (RenderFragment)(scroll =>
            {
                scroll.OpenComponent<Controls.Grid>(10);
                scroll.AddAttribute(11, "Id", 231);
                // Two RowDefinitions are declared, matching the Row values 0 and 1 used by the two
                // GridContent cells below; a third list would need a third definition.
                scroll.AddAttribute(12, "RowDefinitions", (RenderFragment)(rows =>
                {
                    rows.OpenComponent<RowDefinition>(13);
                    rows.CloseComponent();
                    rows.AddMarkupContent(14, "\r\n            ");
                    rows.OpenComponent<RowDefinition>(15);
                    rows.CloseComponent();
                }));
                scroll.AddAttribute(16, "Content", (RenderFragment)(cells =>
                {
                    cells.OpenComponent<GridContent>(17);
                    // Padding of 5 left and 5 bottom on the cell is repeated as the items
                    // control's Margin.
                    cells.AddAttribute(18, "Row", 0);
                    cells.AddAttribute(19, "Padding", new Thickness(5, 0, 0, 5));
                    cells.AddAttribute(20, "ChildContent", (RenderFragment)(cell =>
                    {
                        cell.OpenComponent<Controls.ItemsControlElement<GearSlot>>(21);
                        // Both rows share ItemLargeViewTemplate and vertical orientation and
                        // differ only in the bound list, the Row index and the Id.
                        cell.AddAttribute(22, "ItemsSourceBinding", "{Binding Path=GearSlot1List}");
                        cell.AddAttribute(23, "ItemTemplateKey", "ItemLargeViewTemplate");
                        cell.AddAttribute(24, "PanelOrientation", WpfLayout.Blazor.Orientation.Vertical);
                        cell.AddAttribute(25, "Id", 232);
                        cell.AddAttribute(26, "Margin", new Thickness(5, 0, 0, 5));
                        cell.AddAttribute(27, "ChildContent", (RenderFragment)(items =>
                        {
                            // The items control's child content is an ItemsControlContent of the
                            // same GearSlot item type, with no attributes.
                            items.OpenComponent<ItemsControlContent<GearSlot>>(28);
                            items.CloseComponent();
                        }));
                        cell.CloseComponent();
                    }));
                    cells.CloseComponent();
                    cells.AddMarkupContent(29, "\r\n            ");
                    cells.OpenComponent<GridContent>(30);
                    cells.AddAttribute(31, "Row", 1);
                    cells.AddAttribute(32, "Padding", new Thickness(5, 0, 0, 5));
                    cells.AddAttribute(33, "ChildContent", (RenderFragment)(cell =>
                    {
                        cell.OpenComponent<Controls.ItemsControlElement<GearSlot>>(34);
                        cell.AddAttribute(35, "ItemsSourceBinding", "{Binding Path=GearSlot2List}");
                        cell.AddAttribute(36, "ItemTemplateKey", "ItemLargeViewTemplate");
                        cell.AddAttribute(37, "PanelOrientation", WpfLayout.Blazor.Orientation.Vertical);
                        cell.AddAttribute(38, "Id", 233);
                        cell.AddAttribute(39, "Margin", new Thickness(5, 0, 0, 5));
                        cell.AddAttribute(40, "ChildContent", (RenderFragment)(items =>
                        {
                            items.OpenComponent<ItemsControlContent<GearSlot>>(41);
                            items.CloseComponent();
                        }));
                        cell.CloseComponent();
                    }));
                    cells.CloseComponent();
                }));
                scroll.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
