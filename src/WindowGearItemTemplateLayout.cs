/*
 * Renders a fixed Blazor tree that arranges three other templates, looked up by key, into one
 * panel: a selection header on top, then a scrolling area with effects and enhancement sections.
 * It also acts as the host and parent those rendered elements report back to. The element passed
 * to AddChild becomes Root. Each child-loaded notification is passed on to Parent as a load of
 * this template. This layout holds no data of its own; the nested presenters supply all the
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;

namespace PgBuilder;

public class WindowGearItemTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    /// <summary>
    /// Holds the element most recently given to AddChild. It stays null until then, and a later
    /// call replaces an earlier one.
    /// </summary>
    public FrameworkElement? Root { get; private set; }

    [Parameter]
    public IDataTemplateParent? Parent { get; set; }

    [Parameter]
    public object? DataContext { get; set; }

    [Parameter]
    public object? HostReference { get; set; }

    /// <summary>
    /// Defaults to -1 when the host supplies no index.
    /// </summary>
    [Parameter]
    public int HostIndex { get; set; } = -1;

    /// <summary>
    /// Never finds anything by name: the out value is always null and the result always false, so
    /// elements inside the nested templates cannot be found through this layout.
    /// </summary>
    public bool FindChildByName(string name, out FrameworkElement? child)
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
        // Reports this layout rather than the child that loaded. With no Parent, the notification
        // is dropped.
        Parent?.NotifyTemplateLoaded(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Cascades this instance so that nested components declaring a matching cascading
        // parameter can get the layout.
        builder.OpenComponent<CascadingValue<WindowGearItemTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        // Sequence numbers are literals from 0 to 52 in source order across every nested fragment.
        // Blazor's diff matches frames by them, so added elements need new ordered numbers rather
        // than shifted or reused ones.
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(3, Body);
            content.AddMarkupContent(4, "\r\n\r\n");
            content.OpenComponent<DockPanel>(5);
            content.AddAttribute(6, "Id", 169);
            content.AddAttribute(7, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenComponent<DockPanelContent>(8);
                panel.AddAttribute(9, "Dock", "Top");
                panel.AddAttribute(10, "ChildContent", (RenderFragment)(top =>
                {
                    top.OpenComponent<DockPanelContainer>(11);
                    top.AddAttribute(12, "ChildContent", (RenderFragment)(header =>
                    {
                        header.OpenComponent<ContentPresenter>(13);
                        // The header is not built here. It is a ContentPresenter that names its
                        // template by key, so its layout lives wherever that key resolves.
                        header.AddAttribute(14, "ContentTemplateKey", "WindowGearItemSelectionTemplate");
                        header.AddAttribute(15, "Id", 170);
                        header.CloseComponent();
                    }));
                    top.CloseComponent();
                    top.AddMarkupContent(16, "\r\n        ");
                    top.OpenComponent<DockPanelContent>(17);
                    top.AddAttribute(18, "Dock", "None");
                    top.AddAttribute(19, "ChildContent", (RenderFragment)(fill =>
                    {
                        fill.OpenComponent<DockPanelContainer>(20);
                        fill.AddAttribute(21, "IsLast", true);
                        // Thickness takes left, top, right, bottom. This container pads the top by
                        // 10, and the ScrollViewer inside adds a top margin of 10, so the scroll
                        // area starts about 20 units below the header.
                        fill.AddAttribute(22, "Padding", new Thickness(0, 10, 0, 0));
                        fill.AddAttribute(23, "ChildContent", (RenderFragment)(body =>
                        {
                            // Only the part below the header sits inside the ScrollViewer, so the
                            // selection header stays in place while the enhancement and effects
                            // sections scroll.
                            body.OpenComponent<ScrollViewer>(24);
                            body.AddAttribute(25, "Id", 171);
                            body.AddAttribute(26, "Margin", new Thickness(0, 10, 0, 0));
                            body.AddAttribute(27, "ChildContent", (RenderFragment)(scroll =>
                            {
                                scroll.OpenComponent<DockPanel>(28);
                                scroll.AddAttribute(29, "Id", 172);
                                scroll.AddAttribute(30, "ChildContent", (RenderFragment)(inner =>
                                {
                                    inner.OpenComponent<DockPanelContent>(31);
                                    // The enhancement section is declared first with Dock set to
                                    // Bottom. The effects section follows with Dock None and
                                    // IsLast, as the final entry of the inner panel.
                                    inner.AddAttribute(32, "Dock", "Bottom");
                                    inner.AddAttribute(33, "ChildContent", (RenderFragment)(bottom =>
                                    {
                                        bottom.OpenComponent<DockPanelContainer>(34);
                                        // As with the outer fill, container padding and presenter
                                        // margin are both top-only values of 10, so each section
                                        // is spaced by their sum.
                                        bottom.AddAttribute(35, "Padding", new Thickness(0, 10, 0, 0));
                                        bottom.AddAttribute(36, "ChildContent", (RenderFragment)(enhancement =>
                                        {
                                            enhancement.OpenComponent<ContentPresenter>(37);
                                            enhancement.AddAttribute(38, "ContentTemplateKey", "WindowGearItemEnhancementTemplate");
                                            enhancement.AddAttribute(39, "Id", 173);
                                            enhancement.AddAttribute(40, "Margin", new Thickness(0, 10, 0, 0));
                                            enhancement.CloseComponent();
                                        }));
                                        bottom.CloseComponent();
                                        bottom.AddMarkupContent(41, "\r\n                            ");
                                        bottom.OpenComponent<DockPanelContent>(42);
                                        bottom.AddAttribute(43, "Dock", "None");
                                        bottom.AddAttribute(44, "ChildContent", (RenderFragment)(rest =>
                                        {
                                            rest.OpenComponent<DockPanelContainer>(45);
                                            rest.AddAttribute(46, "IsLast", true);
                                            rest.AddAttribute(47, "Padding", new Thickness(0, 10, 0, 0));
                                            rest.AddAttribute(48, "ChildContent", (RenderFragment)(effects =>
                                            {
                                                effects.OpenComponent<ContentPresenter>(49);
                                                // Like the other two presenters, this one only names
                                                // a template key. Changing what the effects section
                                                // shows means changing the template behind that key,
                                                // not this method.
                                                effects.AddAttribute(50, "ContentTemplateKey", "WindowGearItemEffectsTemplate");
                                                effects.AddAttribute(51, "Id", 174);
                                                effects.AddAttribute(52, "Margin", new Thickness(0, 10, 0, 0));
                                                effects.CloseComponent();
                                            }));
                                            rest.CloseComponent();
                                        }));
                                        bottom.CloseComponent();
                                    }));
                                    inner.CloseComponent();
                                }));
                                scroll.CloseComponent();
                            }));
                            body.CloseComponent();
                        }));
                        fill.CloseComponent();
                    }));
                    top.CloseComponent();
                }));
                panel.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
