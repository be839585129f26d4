/*
 * Hosts a data template as a Blazor layout: it renders its Body, then a TextBlock carrying the
 * binding string Path=Name, all inside a CascadingValue that hands this instance to descendant
 * components. The element that ends up built is handed back through AddChild and kept as Root, and
 * its load is relayed to Parent through NotifyChildLoaded.
 */
using System.Windows;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;
using Controls = System.Windows.Controls;

namespace PgBuilder;

public class BuildFileTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    [Parameter] public IDataTemplateParent Parent { get; set; }

    [Parameter] public object DataContext { get; set; }

    public FrameworkElement Root { get; private set; }

    [Parameter] public object HostReference { get; set; }

    [Parameter] public int HostIndex { get; set; } = -1;

    /// <summary>
    /// No lookup happens here; for any name, child comes back null and the result is false.
    /// </summary>
    public bool FindChildByName(string name, out FrameworkElement child)
    {
        child = null;

        return false;
    }

    /// <summary>
    /// Each call overwrites Root, so only the most recently added element is kept.
    /// </summary>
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
        builder.OpenComponent<CascadingValue<BuildFileTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(3, Body);
            content.AddMarkupContent(4, "\r\n\r\n");
            content.OpenComponent<Controls.TextBlock>(5);
            content.AddAttribute(6, "TextBinding", "{Binding Path=Name}");
            content.AddAttribute(7, "Id", 263);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
