/*
 * Renders, as a Blazor layout, the row template for one item effect: a DockPanel with a vertical
 * list of icons bound to IconList docked on the left, followed by a wrapping text bound to
 * Description. The layout cascades itself to its descendants, placing the layout Body ahead of the
 * panel. Of the host members, AddChild records the element as Root and NotifyChildLoaded reports
 * this host to Parent. Name lookup and visibility notices do nothing.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;

namespace PgBuilder;

public class ItemEffectTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    [Parameter] public IDataTemplateParent Parent { get; set; }
    [Parameter] public object DataContext { get; set; }
    [Parameter] public object HostReference{ get; set; }
    /// <summary>
    /// Defaults to -1 until a value is supplied as a parameter.
    /// </summary>
    [Parameter] public int HostIndex { get; set; } = -1;
    /// <summary>
    /// Only AddChild assigns Root, so it stays null until the first element is added.
    /// </summary>
    public FrameworkElement Root { get; private set; }
    
    /// <summary>
    /// Always sets child to null and returns false, whatever name is passed, so no lookup through
    /// this host finds an element.
    /// </summary>
    public bool FindChildByName(string name, out FrameworkElement child)
    {
        child = null;
        return false;
    }
    
    /// <summary>
    /// Each call overwrites Root: after adding element A and then element B, only B is kept.
    /// </summary>
    public void AddChild(FrameworkElement child)
    {
        Root = child;
    }
    
    /// <summary>
    /// The body is empty, so a visibility change of a child, forced or not, has no effect here.
    /// </summary>
    public void NotifyChildVisibilityChanged(FrameworkElement child, bool force) {  }
    
    /// <summary>
    /// With a null Parent the notification is dropped. Otherwise Parent receives this host, not the
    /// child that loaded.
    /// </summary>
    public void NotifyChildLoaded(FrameworkElement child) { Parent?.NotifyTemplateLoaded(this); }

    /// <summary>
    /// Sequence numbers are fixed per source position so the renderer's diff can match frames
    /// between renders. Keep them constant and increasing when editing, or frames will be rebuilt
    /// or mismatched.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Wrapping the whole tree in a CascadingValue makes this instance available to any
        // descendant that declares a cascading parameter of this layout's type.
        builder.OpenComponent<CascadingValue<ItemEffectTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(layout =>
        {
            // Body is emitted first, then whitespace markup, so any page content comes before the
            // dock panel.
            layout.AddContent(3, Body);
            layout.AddMarkupContent(4, "\r\n\r\n");
            layout.OpenComponent<DockPanel>(5);
            layout.AddAttribute(6, "Id", 143);
            layout.AddAttribute(7, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenComponent<DockPanelContent>(8);
                // The icon column is docked to the left of the panel.
                panel.AddAttribute(9, "Dock", "Left");
                panel.AddAttribute(10, "ChildContent", (RenderFragment)(dock =>
                {
                    dock.OpenComponent<DockPanelContainer>(11);
                    dock.AddAttribute(12, "ChildContent", (RenderFragment)(container =>
                    {
                        container.OpenComponent<ItemsControlElement<object>>(13);
                        // Each item of IconList is drawn from the "PowerIconTemplate" template,
                        // stacked vertically and aligned to the top of the column.
                        container.AddAttribute(14, "ItemsSourceBinding", "{Binding Path=IconList}");
                        container.AddAttribute(15, "ItemTemplateKey", "PowerIconTemplate");
                        container.AddAttribute(16, "PanelOrientation", WpfLayout.Blazor.Orientation.Vertical);
                        container.AddAttribute(17, "Id", 144);
                        container.AddAttribute(18, "Alignment", new Alignment(WpfLayout.Blazor.HorizontalAlignment.Stretch, WpfLayout.Blazor.VerticalAlignment.Top));
                        container.AddAttribute(19, "ChildContent", (RenderFragment)(items =>
                        {
                            // The only child is an ItemsControlContent with no attributes.
                            items.OpenComponent<ItemsControlContent<object>>(20);
                            items.CloseComponent();
                        }));
                        container.CloseComponent();
                    }));
                    dock.CloseComponent();
                    dock.AddMarkupContent(21, "\r\n        ");
                    // This second DockPanelContent is emitted from inside the first one's
                    // ChildContent fragment, so it renders within that content rather than as a
                    // direct child of the DockPanel.
                    dock.OpenComponent<DockPanelContent>(22);
                    dock.AddAttribute(23, "Dock", "None");
                    dock.AddAttribute(24, "ChildContent", (RenderFragment)(lastDock =>
                    {
                        lastDock.OpenComponent<DockPanelContainer>(25);
                        lastDock.AddAttribute(26, "IsLast", true);
                        // Thickness(5, 1, 0, 1) gives 5 on the left, 1 at top and bottom and 0 on
                        // the right. These are the same values as the TextBlock's Margin below.
                        lastDock.AddAttribute(27, "Padding", new Thickness(5, 1, 0, 1));
                        lastDock.AddAttribute(28, "ChildContent", (RenderFragment)(container =>
                        {
                            container.OpenComponent<TextBlock>(29);
                            // OneWay means changes flow only from Description to the shown text.
                            // TextWrap lets long descriptions break across lines.
                            container.AddAttribute(30, "TextBinding", "{Binding Path=Description, Mode=OneWay}");
                            container.AddAttribute(31, "TextWrap", true);
                            container.AddAttribute(32, "Id", 145);
                            container.AddAttribute(33, "Alignment", new Alignment(WpfLayout.Blazor.HorizontalAlignment.Stretch, WpfLayout.Blazor.VerticalAlignment.Center));
                            container.AddAttribute(34, "Margin", new Thickness(5, 1, 0, 1));
                            // Passed as false, so the description is left out of hit testing.
                            container.AddAttribute(35, "IsHitTestVisible", false);
                            container.CloseComponent();
                        }));
                        lastDock.CloseComponent();
                    }));
                    dock.CloseComponent();
                }));
                panel.CloseComponent();
            }));
            layout.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
