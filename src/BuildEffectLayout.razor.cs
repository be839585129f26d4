/*
 * Renders a WPF-style layout for a data item with a Name and a Description. The layout's Body
 * comes first, then a padded border wrapping a dock panel that puts the bold Name text on top and
 * the wrapping Description text beneath it. BuildRenderTree cascades the component itself to
 * everything it renders, so descendants can reach it by type. Elements reported through AddChild
 * replace Root, and a child's loaded notification is passed on to Parent as this template having
 * loaded.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Windows;
using System.Windows.Controls;
using WpfLayout.Blazor;
using Thickness = System.Windows.Thickness;

namespace PgBuilder
{
    public class BuildEffectLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
    {
        /// <summary>
        /// Holds only the element from the most recent AddChild call and stays null until one
        /// arrives.
        /// </summary>
        public FrameworkElement? Root { get; private set; }

        [Parameter]
        public IDataTemplateParent? Parent { get; set; }

        [Parameter]
        public object? DataContext { get; set; }

        [Parameter]
        public object? HostReference { get; set; }

        /// <summary>
        /// Defaults to -1 when no HostIndex parameter is supplied.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;

        /// <summary>
        /// Lookup by name is not supported here: child is always set to null and the result is
        /// always false, whatever name is passed.
        /// </summary>
        public bool FindChildByName(string name, out FrameworkElement? child)
        {
            child = null;
            return false;
        }

        public void AddChild(FrameworkElement child)
        {
            // Each call overwrites Root instead of collecting elements, so after several calls
            // only the last element is kept.
            Root = child;
        }

        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        public void NotifyChildLoaded(FrameworkElement child)
        {
            // Passes this layout, not the child element, up to Parent, and when Parent is null the
            // notification goes nowhere.
            Parent?.NotifyTemplateLoaded(this);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are constants tied to each call site and ascend through the tree,
            // so Blazor's diffing can match frames between renders.
            builder.OpenComponent<CascadingValue<BuildEffectLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(layout =>
            {
                // Body is written before the border, so page content comes ahead of this panel in
                // the render tree.
                layout.AddContent(3, Body);
                layout.AddMarkupContent(4, "\r\n\r\n");
                layout.OpenComponent<Border>(5);
                layout.AddAttribute(6, "BackgroundColor", "#000000FF");
                layout.AddAttribute(7, "Padding", new Thickness(5));
                layout.AddAttribute(8, "Id", 288);
                layout.AddAttribute(9, "ChildContent", (RenderFragment)(border =>
                {
                    border.OpenComponent<DockPanel>(10);
                    border.AddAttribute(11, "Id", 289);
                    border.AddAttribute(12, "Margin", new Thickness(5));
                    border.AddAttribute(13, "ChildContent", (RenderFragment)(panel =>
                    {
                        panel.OpenComponent<DockPanelContent>(14);
                        // The name container is docked to the top, so the description entry that
                        // follows sits underneath it.
                        panel.AddAttribute(15, "Dock", "Top");
                        panel.AddAttribute(16, "ChildContent", (RenderFragment)(top =>
                        {
                            top.OpenComponent<DockPanelContainer>(17);
                            top.AddAttribute(18, "ChildContent", (RenderFragment)(name =>
                            {
                                name.OpenComponent<TextBlock>(19);
                                name.AddAttribute(20, "TextBinding", "{Binding Path=Name}");
                                name.AddAttribute(21, "FontWeight", "Bold");
                                name.AddAttribute(22, "ForegroundColor", "#FFFF00FF");
                                name.AddAttribute(23, "TextWrap", true);
                                name.AddAttribute(24, "Id", 290);
                                name.CloseComponent();
                            }));
                            top.CloseComponent();
                            top.AddMarkupContent(25, "\r\n            ");
                            top.OpenComponent<DockPanelContent>(26);
                            top.AddAttribute(27, "Dock", "None");
                            top.AddAttribute(28, "ChildContent", (RenderFragment)(rest =>
                            {
                                rest.OpenComponent<DockPanelContainer>(29);
                                // With Dock set to None and IsLast true, this entry is the dock
                                // panel's final child and is not pinned to any edge.
                                rest.AddAttribute(30, "IsLast", true);
                                rest.AddAttribute(31, "Padding", new Thickness(0, 5, 0, 0));
                                rest.AddAttribute(32, "ChildContent", (RenderFragment)(description =>
                                {
                                    description.OpenComponent<TextBlock>(33);
                                    description.AddAttribute(34, "TextBinding", "{Binding Path=Description}");
                                    description.AddAttribute(35, "ForegroundColor", "#FFFFFFFF");
                                    description.AddAttribute(36, "TextWrap", true);
                                    description.AddAttribute(37, "Id", 291);
                                    description.AddAttribute(38, "Margin", new Thickness(0, 5, 0, 0));
                                    // Of the two values, 200 is fixed and NaN leaves the other
                                    // axis unset, while TextWrap lets long descriptions break
                                    // across lines.
                                    description.AddAttribute(39, "Dimension", new Dimension(200, double.NaN));
                                    description.CloseComponent();
                                }));
                                rest.CloseComponent();
                            }));
                            top.CloseComponent();
                        }));
                        panel.CloseComponent();
                    }));
                    border.CloseComponent();
                }));
                layout.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
