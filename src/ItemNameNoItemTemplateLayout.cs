/*
 * Renders, as a Blazor layout, the placeholder shown when no item is selected: the layout Body
 * followed by a fixed italic TextBlock. It cascades itself to descendants and keeps the last added
 * element as Root. Name lookups find nothing, and child loads are forwarded to Parent.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;

namespace PgBuilder;

public class ItemNameNoItemTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    [Parameter] public IDataTemplateParent Parent { get; set; }
    [Parameter] public object DataContext { get; set; }
    [Parameter] public object HostReference{ get; set; }
    [Parameter] public int HostIndex { get; set; } = -1;
    public FrameworkElement Root { get; private set; }
    
    public bool FindChildByName(string name, out FrameworkElement child)
    {
        // Always returns false with a null child, for any name.
        child = null;
        return false;
    }
    
    public void AddChild(FrameworkElement child)
    {
        // Overwrites Root on every call.
        Root = child;
    }
    
    public void NotifyChildVisibilityChanged(FrameworkElement child, bool force) {  }
    
    /// <summary>
    /// No-op when Parent is null.
    /// </summary>
    public void NotifyChildLoaded(FrameworkElement child) { Parent?.NotifyTemplateLoaded(this); }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<ItemNameNoItemTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(layout =>
        {
            layout.AddContent(3, Body);
            layout.AddMarkupContent(4, "\r\n\r\n");
            layout.OpenComponent<TextBlock>(5);
            // TextInit sets a fixed string with no binding, unlike the bound name template.
            layout.AddAttribute(6, "TextInit", "No Item Selected...");
            layout.AddAttribute(7, "FontStyle", "Italic");
            layout.AddAttribute(8, "Id", 111);
            layout.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
