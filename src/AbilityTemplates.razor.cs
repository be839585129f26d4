/*
 * Four Blazor layout components build WPF-style element trees for ability cells in a large and a
 * small view, each with a placeholder variant and a filled variant. Every class wraps its output
 * in a CascadingValue of itself, renders its Body, and then renders a fixed tree of panels whose
 * attributes are all constants or binding strings. Child elements report back through the
 * IFrameworkElementParent members: AddChild stores a single root element, and NotifyChildLoaded
 * passes the load on to the owning IDataTemplateParent. The placeholder variants draw an empty
 * bordered box, and the filled variants show an image or a content presenter.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PgObjects;
using System.Windows;
using System.Windows.Controls;
using WpfLayout.Blazor;

namespace PgBuilder
{
    /// <summary>
    /// 'ability large view' when no data available
    /// </summary>
    public class AbilityLargeViewEmptyTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
    {
        /// <summary>
        /// Parent is optional, because NotifyChildLoaded checks it for null; without a parent the
        /// layout still renders but reports its loading to nobody.
        /// </summary>
        [Parameter]
        public IDataTemplateParent Parent { get; set; }

        [Parameter]
        public object DataContext { get; set; }

        [Parameter]
        public object HostReference { get; set; }

        /// <summary>
        /// HostIndex stays at -1 unless the caller supplies it as a component parameter.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;

        /// <summary>
        /// Root is null until the first AddChild call, and only this class can assign it.
        /// </summary>
        public FrameworkElement Root { get; private set; }

        /// <summary>
        /// The name lookup fails for every name, including null: child is set to null and false is
        /// returned, so callers always take the not-found path.
        /// </summary>
        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;

            return false;
        }

        /// <summary>
        /// Each call replaces Root instead of collecting children, so if several children are added
        /// only the last one is kept.
        /// </summary>
        public void AddChild(FrameworkElement child)
        {
            Root = child;
        }

        /// <summary>
        /// Visibility changes are ignored: the body is empty, so neither child nor force has any
        /// effect.
        /// </summary>
        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        /// <summary>
        /// The load of any child is reported as the load of the whole template, and this layout is
        /// passed rather than the child; if Parent is null the notification is dropped.
        /// </summary>
        public void NotifyChildLoaded(FrameworkElement child)
        {
            Parent?.NotifyTemplateLoaded(this);
        }

        /// <summary>
        /// Sequence numbers are literals from 0 to 23 in source order. Blazor's diff matches frames
        /// across renders by these numbers, so they must stay constant and unique within this
        /// method when elements are added or moved.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Setting Value to this lets any descendant that declares a cascading parameter of
            // this exact layout type receive this instance.
            builder.OpenComponent<CascadingValue<AbilityLargeViewEmptyTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(valueContent =>
            {
                // Body is emitted first, so in render order it comes ahead of the fixed tree that
                // follows the whitespace markup.
                valueContent.AddContent(3, Body);
                valueContent.AddMarkupContent(4, "\r\n\r\n");
                // Attributes must be added right after OpenComponent and before the component
                // closes. Each OpenComponent here is matched by a CloseComponent at the same
                // nesting depth, inside the same fragment lambda.
                valueContent.OpenComponent<DockPanel>(5);
                valueContent.AddAttribute(6, "Id", 211);
                valueContent.AddAttribute(7, "ChildContent", (RenderFragment)(panelContent =>
                {
                    panelContent.OpenComponent<DockPanelContent>(8);
                    panelContent.AddAttribute(9, "Dock", "None");
                    panelContent.AddAttribute(10, "ChildContent", (RenderFragment)(dockContent =>
                    {
                        dockContent.OpenComponent<DockPanelContainer>(11);
                        dockContent.AddAttribute(12, "IsLast", true);
                        // Thickness takes left, top, right and bottom, so this gives 5 units on
                        // each horizontal side and none vertically; the Border below gets the same
                        // value as its margin.
                        dockContent.AddAttribute(13, "Padding", new Thickness(5, 0, 5, 0));
                        dockContent.AddAttribute(14, "ChildContent", (RenderFragment)(containerContent =>
                        {
                            containerContent.OpenComponent<Border>(15);
                            // Colours are passed as hex strings. Thickness(3) puts 3 units on all
                            // four sides, and CornerRadius(4) rounds every corner equally.
                            containerContent.AddAttribute(16, "BackgroundColor", "#D3D3D3FF");
                            containerContent.AddAttribute(17, "BorderBrushColor", "#90EE90FF");
                            containerContent.AddAttribute(18, "BorderThickness", new Thickness(3));
                            containerContent.AddAttribute(19, "CornerRadius", new CornerRadius(4));
                            containerContent.AddAttribute(20, "Id", 212);
                            // The context menu is passed as a binding string naming the
                            // SkillContextMenu path and is not evaluated in this method; the
                            // filled templates name AbilityContextMenu instead.
                            containerContent.AddAttribute(21, "ContextMenuBinding", "{Binding Path=SkillContextMenu}");
                            containerContent.AddAttribute(22, "Margin", new Thickness(5, 0, 5, 0));
                            // The six-argument Dimension gets 350 in its first and fourth
                            // positions and NaN in the rest, while the small placeholder uses the
                            // two-argument form.
                            containerContent.AddAttribute(23, "Dimension", new Dimension(350, double.NaN, double.NaN, 350, double.NaN, double.NaN));
                            containerContent.CloseComponent();
                        }));
                        dockContent.CloseComponent();
                    }));
                    panelContent.CloseComponent();
                }));
                valueContent.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// 'ability large view' cell
    /// </summary>
    public class AbilityLargeViewNormalTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
    {
        [Parameter]
        public IDataTemplateParent Parent { get; set; }

        [Parameter]
        public object DataContext { get; set; }

        [Parameter]
        public object HostReference { get; set; }

        [Parameter]
        public int HostIndex { get; set; } = -1;

        /// <summary>
        /// As in the placeholder layout, Root holds only the element most recently passed to
        /// AddChild.
        /// </summary>
        public FrameworkElement Root { get; private set; }

        /// <summary>
        /// This lookup also ignores the name and always returns false with a null child.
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

        /// <summary>
        /// The loaded child is not forwarded; only this layout reaches Parent, and only when Parent
        /// is set.
        /// </summary>
        public void NotifyChildLoaded(FrameworkElement child)
        {
            Parent?.NotifyTemplateLoaded(this);
        }

        /// <summary>
        /// This has the same outer structure as the large placeholder, but it uses a Grid with a
        /// ContentPresenter in place of a bordered DockPanel, and its sequence numbers run from 0
        /// to 15.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<AbilityLargeViewNormalTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(valueContent =>
            {
                valueContent.AddContent(3, Body);
                valueContent.AddMarkupContent(4, "\r\n\r\n");
                valueContent.OpenComponent<Grid>(5);
                valueContent.AddAttribute(6, "Id", 213);
                // Grid receives its fragment through an attribute named Content, not ChildContent.
                // Blazor throws when a component is given a parameter name it does not declare, so
                // each attribute name has to match the component being opened.
                valueContent.AddAttribute(7, "Content", (RenderFragment)(gridContent =>
                {
                    gridContent.OpenComponent<GridContent>(8);
                    gridContent.AddAttribute(9, "Padding", new Thickness(5, 0, 5, 0));
                    gridContent.AddAttribute(10, "ChildContent", (RenderFragment)(cellContent =>
                    {
                        cellContent.OpenComponent<ContentPresenter>(11);
                        // The presenter names the template it should use only by the string key
                        // AbilityCompleteImageTemplate, and nothing here checks that a template
                        // with that key exists.
                        cellContent.AddAttribute(12, "ContentTemplateKey", "AbilityCompleteImageTemplate");
                        cellContent.AddAttribute(13, "Id", 214);
                        // The filled variants bind the AbilityContextMenu path, not the
                        // SkillContextMenu path used by the placeholders.
                        cellContent.AddAttribute(14, "ContextMenuBinding", "{Binding Path=AbilityContextMenu}");
                        cellContent.AddAttribute(15, "Margin", new Thickness(5, 0, 5, 0));
                        cellContent.CloseComponent();
                    }));
                    gridContent.CloseComponent();
                }));
                valueContent.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// 'ability small view' when no data available
    /// </summary>
    public class AbilitySmallViewEmptyTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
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

        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;

            return false;
        }

        public void AddChild(FrameworkElement child)
        {
            // Each AddChild call overwrites the previous root.
            Root = child;
        }

        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        public void NotifyChildLoaded(FrameworkElement child)
        {
            // The load is reported with this layout as the argument, not with the child element.
            Parent?.NotifyTemplateLoaded(this);
        }

        /// <summary>
        /// The small placeholder is a Grid cell holding an empty Border with the same colours as
        /// the large placeholder, but with a two-argument Dimension of 64 by 64.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<AbilitySmallViewEmptyTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(valueContent =>
            {
                valueContent.AddContent(3, Body);
                valueContent.AddMarkupContent(4, "\r\n\r\n");
                valueContent.OpenComponent<Grid>(5);
                valueContent.AddAttribute(6, "Id", 207);
                valueContent.AddAttribute(7, "Content", (RenderFragment)(gridContent =>
                {
                    gridContent.OpenComponent<GridContent>(8);
                    // The GridContent padding and the Border margin below are both 5 units left
                    // and right and 0 units top and bottom.
                    gridContent.AddAttribute(9, "Padding", new Thickness(5, 0, 5, 0));
                    gridContent.AddAttribute(10, "ChildContent", (RenderFragment)(cellContent =>
                    {
                        cellContent.OpenComponent<Border>(11);
                        cellContent.AddAttribute(12, "BackgroundColor", "#D3D3D3FF");
                        cellContent.AddAttribute(13, "BorderBrushColor", "#90EE90FF");
                        cellContent.AddAttribute(14, "BorderThickness", new Thickness(3));
                        cellContent.AddAttribute(15, "CornerRadius", new CornerRadius(4));
                        cellContent.AddAttribute(16, "Id", 208);
                        cellContent.AddAttribute(17, "ContextMenuBinding", "{Binding Path=SkillContextMenu}");
                        cellContent.AddAttribute(18, "Margin", new Thickness(5, 0, 5, 0));
                        // This is the same Dimension(64, 64) as the Image in the small filled
                        // template below.
                        cellContent.AddAttribute(19, "Dimension", new Dimension(64, 64));
                        cellContent.CloseComponent();
                    }));
                    gridContent.CloseComponent();
                }));
                valueContent.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// 'ability small view' cell
    /// </summary>
    public class AbilitySmallViewNormalTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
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

        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;

            return false;
        }

        public void AddChild(FrameworkElement child)
        {
            // As in the other ability layouts, only the last child added is kept as Root.
            Root = child;
        }

        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        public void NotifyChildLoaded(FrameworkElement child)
        {
            Parent?.NotifyTemplateLoaded(this);
        }

        /// <summary>
        /// This renders a Grid cell with a single Image, and its sequence numbers run from 0 to 17.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<AbilitySmallViewNormalTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(valueContent =>
            {
                valueContent.AddContent(3, Body);
                valueContent.AddMarkupContent(4, "\r\n\r\n");
                valueContent.OpenComponent<Grid>(5);
                valueContent.AddAttribute(6, "Id", 209);
                valueContent.AddAttribute(7, "Content", (RenderFragment)(gridContent =>
                {
                    gridContent.OpenComponent<GridContent>(8);
                    gridContent.AddAttribute(9, "Padding", new Thickness(5, 0, 5, 0));
                    gridContent.AddAttribute(10, "ChildContent", (RenderFragment)(cellContent =>
                    {
                        cellContent.OpenComponent<Image>(11);
                        // The binding path IconId and the converter key convIdToImageSource travel
                        // together in one string, and no conversion happens in this class.
                        cellContent.AddAttribute(12, "SourceBinding", "{Binding Path=IconId, Converter=convIdToImageSource}");
                        cellContent.AddAttribute(13, "Id", 210);
                        cellContent.AddAttribute(14, "ContextMenuBinding", "{Binding Path=AbilityContextMenu}");
                        // The tooltip is named only by the key AbilitySmallViewToolTip.
                        cellContent.AddAttribute(15, "ToolTipKey", "AbilitySmallViewToolTip");
                        cellContent.AddAttribute(16, "Margin", new Thickness(5, 0, 5, 0));
                        cellContent.AddAttribute(17, "Dimension", new Dimension(64, 64));
                        cellContent.CloseComponent();
                    }));
                    gridContent.CloseComponent();
                }));
                valueContent.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
