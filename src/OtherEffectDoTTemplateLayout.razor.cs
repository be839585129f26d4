/*
 * Renders the page Body followed by a wrapping text block whose text comes from the data context
 * through a converter and whose visibility follows IsDisplayed. BuildRenderTree cascades this
 * instance to its descendants, then BuildContent emits the body and the text block. Child elements
 * report back through AddChild, which keeps the element as Root, and NotifyChildLoaded, which
 * passes the load on to Parent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;
using FrameworkElement = System.Windows.FrameworkElement;

namespace PgBuilder;

public class OtherEffectDoTTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    [Parameter]
    public IDataTemplateParent Parent { get; set; }

    [Parameter]
    public object DataContext { get; set; }

    [Parameter]
    public object HostReference { get; set; }

    [Parameter]
    public int HostIndex { get; set; } = -1;

    public FrameworkElement Root { get; private set; }

    /// <summary>
    /// Lookup by name never succeeds here: child is set to null and false is returned for every
    /// name.
    /// </summary>
    public bool FindChildByName(string name, out FrameworkElement child)
    {
        child = null;
        return false;
    }

    public void AddChild(FrameworkElement child)
    {
        // Each call replaces Root, so if several children are added only the last one is kept.
        Root = child;
    }

    public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
    {
    }

    public void NotifyChildLoaded(FrameworkElement child)
    {
        // Reports this layout, not the child, to Parent; when Parent is null the notice is
        // dropped.
        Parent?.NotifyTemplateLoaded(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<OtherEffectDoTTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", new RenderFragment(BuildContent));
        builder.CloseComponent();
    }

    private void BuildContent(RenderTreeBuilder builder)
    {
        builder.AddContent(3, Body);
        builder.AddMarkupContent(4, "\r\n\r\n");
        builder.OpenComponent<CustomControls.HtmlTextBlock>(5);
        // The binding names a converter but no Path, so in WPF binding syntax the converter
        // receives the whole data context.
        builder.AddAttribute(6, "TextBinding", "{Binding Converter=convOtherEffectDoTToText}");
        builder.AddAttribute(7, "TextWrap", true);
        builder.AddAttribute(8, "ForegroundColor", "#FFFF00FF");
        builder.AddAttribute(9, "Id", 14);
        builder.AddAttribute(10, "VisibilityBinding", "{Binding Path=IsDisplayed, Converter=convBooleanToObject, ConverterParameter={StaticResource CollapsedVisible}}");
        builder.CloseComponent();
    }
}
