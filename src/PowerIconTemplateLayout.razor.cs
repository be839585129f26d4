/*
 * Renders a single-cell grid holding one 16 by 16 image, after the layout's Body. The image source
 * comes from passing the bound data itself through the convIdToImageSource converter. The
 * component cascades itself to its content, keeps the latest AddChild element as Root, and
 * forwards a child's load to Parent as this template loading.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Windows;
using System.Windows.Controls;
using WpfLayout.Blazor;
using Thickness = System.Windows.Thickness;

namespace PgBuilder
{
    public class PowerIconTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
    {
        public FrameworkElement? Root { get; private set; }

        [Parameter]
        public IDataTemplateParent? Parent { get; set; }

        [Parameter]
        public object? DataContext { get; set; }

        [Parameter]
        public object? HostReference { get; set; }

        [Parameter]
        public int HostIndex { get; set; } = -1;

        public bool FindChildByName(string name, out FrameworkElement? child)
        {
            // Always reports no match and sets child to null.
            child = null;
            return false;
        }

        public void AddChild(FrameworkElement child)
        {
            // Overwrites Root on each call, so only the latest element is kept.
            Root = child;
        }

        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        public void NotifyChildLoaded(FrameworkElement child)
        {
            // Reports this layout to Parent, and nothing happens when Parent is null.
            Parent?.NotifyTemplateLoaded(this);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<PowerIconTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(layout =>
            {
                layout.AddContent(3, Body);
                layout.AddMarkupContent(4, "\r\n\r\n");
                layout.OpenComponent<Grid>(5);
                layout.AddAttribute(6, "Id", 113);
                layout.AddAttribute(7, "Content", (RenderFragment)(cells =>
                {
                    cells.OpenComponent<GridContent>(8);
                    // Right padding 2 on the cell plus right margin 2 on the image leave up to 4
                    // units of space to the image's right.
                    cells.AddAttribute(9, "Padding", new Thickness(0, 0, 2, 0));
                    cells.AddAttribute(10, "ChildContent", (RenderFragment)(icon =>
                    {
                        icon.OpenComponent<Image>(11);
                        // The binding has no Path, so in WPF binding syntax its source is the data
                        // context itself, which is handed to convIdToImageSource.
                        icon.AddAttribute(12, "SourceBinding", "{Binding Converter=convIdToImageSource}");
                        icon.AddAttribute(13, "Id", 114);
                        icon.AddAttribute(14, "Margin", new Thickness(0, 0, 2, 0));
                        // Both values are 16, so the image is a fixed square whatever size the
                        // source image is.
                        icon.AddAttribute(15, "Dimension", new Dimension(16, 16));
                        icon.CloseComponent();
                    }));
                    cells.CloseComponent();
                }));
                layout.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
