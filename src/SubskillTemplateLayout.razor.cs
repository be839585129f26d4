/*
 * Blazor layout acting as a data template host whose markup is the Body followed by a one-cell
 * Grid holding an italic TextBlock with the binding string Path=Name. The whole tree sits in a
 * CascadingValue carrying this instance, so descendants can reach it. AddChild keeps the last
 * element passed in as Root, and NotifyChildLoaded relays the load to Parent when Parent is set.
 */
using System.Windows;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;
using Controls = System.Windows.Controls;

namespace PgBuilder;

public class SubskillTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    [Parameter] public IDataTemplateParent Parent { get; set; }

    [Parameter] public object DataContext { get; set; }

    public FrameworkElement Root { get; private set; }

    [Parameter] public object HostReference { get; set; }

    [Parameter] public int HostIndex { get; set; } = -1;

    /// <summary>
    /// Returns false with a null child for every name; nothing is searched.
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
        builder.OpenComponent<CascadingValue<SubskillTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(3, Body);
            content.AddMarkupContent(4, "\r\n\r\n");
            // The Grid has no RowDefinitions, and its single GridContent cell sets no Row.
            content.OpenComponent<Controls.Grid>(5);
            content.AddAttribute(6, "Id", 235);
            content.AddAttribute(7, "Content", (RenderFragment)(cells =>
            {
                cells.OpenComponent<GridContent>(8);
                // The left inset of 10 appears both here as the cell Padding and below as the
                // TextBlock Margin.
                cells.AddAttribute(9, "Padding", new Thickness(10, 0, 0, 0));
                cells.AddAttribute(10, "ChildContent", (RenderFragment)(cell =>
                {
                    cell.OpenComponent<Controls.TextBlock>(11);
                    cell.AddAttribute(12, "TextBinding", "{Binding Path=Name}");
                    cell.AddAttribute(13, "FontStyle", "Italic");
                    cell.AddAttribute(14, "Id", 236);
                    cell.AddAttribute(15, "Margin", new Thickness(10, 0, 0, 0));
                    cell.CloseComponent();
                }));
                cells.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
