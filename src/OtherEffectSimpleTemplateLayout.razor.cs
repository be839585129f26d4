/*
 * Renders the page Body followed by a dock panel holding a bullet on the left and the bound
 * Description in bold, wrapping text beside it. BuildRenderTree cascades this instance to its
 * descendants, BuildContent emits the body and opens the dock panel, and BuildDock fills the panel
 * with its two entries. Children report back through AddChild, which stores the element as Root,
 * and NotifyChildLoaded, which forwards the load to Parent as this layout.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;
using Controls = System.Windows.Controls;
using FrameworkElement = System.Windows.FrameworkElement;
using Thickness = System.Windows.Thickness;

namespace PgBuilder;

public class OtherEffectSimpleTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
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
    /// No child can be found by name: child is always null and the result is always false.
    /// </summary>
    public bool FindChildByName(string name, out FrameworkElement child)
    {
        child = null;
        return false;
    }

    public void AddChild(FrameworkElement child)
    {
        // A later call overwrites Root; only the most recently added child is kept.
        Root = child;
    }

    public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
    {
    }

    public void NotifyChildLoaded(FrameworkElement child)
    {
        // Skipped when no Parent was supplied; otherwise Parent is told that this whole template,
        // not the individual child, has loaded.
        Parent?.NotifyTemplateLoaded(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Cascading this instance lets descendants that ask for an OtherEffectSimpleTemplateLayout
        // cascading parameter reach the host.
        builder.OpenComponent<CascadingValue<OtherEffectSimpleTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", new RenderFragment(BuildContent));
        builder.CloseComponent();
    }

    private void BuildContent(RenderTreeBuilder builder)
    {
        builder.AddContent(3, Body);
        builder.AddMarkupContent(4, "\r\n\r\n");
        builder.OpenComponent<Controls.DockPanel>(5);
        builder.AddAttribute(6, "Id", 11);
        builder.AddAttribute(7, "ChildContent", new RenderFragment(BuildDock));
        builder.CloseComponent();
    }

    private void BuildDock(RenderTreeBuilder builder)
    {
        // The first entry is docked Left and holds only the bullet, so its width is the bullet
        // plus its right-hand spacing.
        builder.OpenComponent<DockPanelContent>(8);
        builder.AddAttribute(9, "Dock", "Left");
        builder.AddAttribute(10, "ChildContent", new RenderFragment(left =>
        {
            left.OpenComponent<DockPanelContainer>(11);
            // Thickness takes left, top, right and bottom in that order, so this adds 5 units only
            // on the right, and the bullet's own margin below adds another 5 there.
            left.AddAttribute(12, "Padding", new Thickness(0d, 0d, 5d, 0d));
            left.AddAttribute(13, "ChildContent", new RenderFragment(bullet =>
            {
                bullet.OpenComponent<Controls.TextBlock>(14);
                bullet.AddAttribute(15, "TextInit", "•");
                bullet.AddAttribute(16, "ForegroundColor", "#FFFFFFFF");
                bullet.AddAttribute(17, "Id", 12);
                bullet.AddAttribute(18, "Margin", new Thickness(0d, 0d, 5d, 0d));
                bullet.CloseComponent();
            }));
            left.CloseComponent();
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(19, "\r\n        ");

        // Dock "None" together with IsLast on its container marks this as the final entry, the one
        // that follows the docked bullet.
        builder.OpenComponent<DockPanelContent>(20);
        builder.AddAttribute(21, "Dock", "None");
        builder.AddAttribute(22, "ChildContent", new RenderFragment(rest =>
        {
            rest.OpenComponent<DockPanelContainer>(23);
            rest.AddAttribute(24, "IsLast", true);
            rest.AddAttribute(25, "ChildContent", new RenderFragment(text =>
            {
                text.OpenComponent<Controls.TextBlock>(26);
                // Description is read from the data context, and TextWrap lets long descriptions
                // break across lines instead of widening the panel.
                text.AddAttribute(27, "TextBinding", "{Binding Path=Description}");
                text.AddAttribute(28, "FontWeight", "Bold");
                text.AddAttribute(29, "ForegroundColor", "#90EE90FF");
                text.AddAttribute(30, "TextWrap", true);
                text.AddAttribute(31, "Id", 13);
                text.CloseComponent();
            }));
            rest.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
