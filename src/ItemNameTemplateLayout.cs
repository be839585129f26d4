/*
 * Renders, as a Blazor layout, an item's name: the layout Body followed by a TextBlock bound to
 * Name. It cascades itself to descendants. AddChild keeps only the most recent element as Root,
 * and no child is ever found by name. Child loads are passed on to Parent, if one is set.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;

namespace PgBuilder;

public class ItemNameTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    [Parameter] public IDataTemplateParent Parent { get; set; }
    [Parameter] public object DataContext { get; set; }
    [Parameter] public object HostReference{ get; set; }
    [Parameter] public int HostIndex { get; set; } = -1;
    public FrameworkElement Root { get; private set; }
    
    public bool FindChildByName(string name, out FrameworkElement child)
    {
        // Always reports no match, leaving child null.
        child = null;
        return false;
    }
    
    public void AddChild(FrameworkElement child)
    {
        // A later call replaces the earlier Root.
        Root = child;
    }
    
    public void NotifyChildVisibilityChanged(FrameworkElement child, bool force) {  }
    
    /// <summary>
    /// Parent receives this host, not the child. A null Parent means nothing is sent.
    /// </summary>
    public void NotifyChildLoaded(FrameworkElement child) { Parent?.NotifyTemplateLoaded(this); }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<ItemNameTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(layout =>
        {
            layout.AddContent(3, Body);
            layout.AddMarkupContent(4, "\r\n\r\n");
            layout.OpenComponent<TextBlock>(5);
            // A binding rather than fixed text, so the shown string follows the Name of the bound
            // data.
            layout.AddAttribute(6, "TextBinding", "{Binding Path=Name}");
            layout.AddAttribute(7, "Id", 112);
            layout.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
