/*
 * Blazor layout that serves as a data template host: a CascadingValue publishes this instance to
 * everything below it, and inside it the Body is rendered ahead of a TextBlock with the binding
 * string Path=Name. AddChild stores the element it is given as Root, while NotifyChildLoaded
 * passes the load on to Parent, or drops it when Parent is null.
 */
using System.Windows;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;
using Controls = System.Windows.Controls;

namespace PgBuilder;

public class SkillTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    [Parameter] public IDataTemplateParent Parent { get; set; }

    [Parameter] public object DataContext { get; set; }

    public FrameworkElement Root { get; private set; }

    [Parameter] public object HostReference { get; set; }

    [Parameter] public int HostIndex { get; set; } = -1;

    /// <summary>
    /// Always reports no match and sets child to null, whatever name is asked for.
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
        builder.OpenComponent<CascadingValue<SkillTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(3, Body);
            content.AddMarkupContent(4, "\r\n\r\n");
            content.OpenComponent<Controls.TextBlock>(5);
            content.AddAttribute(6, "TextBinding", "{Binding Path=Name}");
            content.AddAttribute(7, "Id", 234);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
