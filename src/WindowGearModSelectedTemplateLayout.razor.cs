/*
 * Builds the layout of a data template whose only content, after Body, is a list box bound to
 * SelectedPowerList. The list's selected index is bound to SelectedPowerIndex, its items use the
 * PowerTemplate resource, it accepts drag-and-drop, and horizontal scrolling is disabled. The
 * component cascades itself to descendants, keeps the last added element as Root, cannot find
 * children by name, and reports a loaded child to its parent container.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;
using ScrollBarVisibility = WpfLayout.Blazor.ScrollBarVisibility;

namespace PgBuilder
{
    public class WindowGearModSelectedTemplateLayout : LayoutComponentBase, IDataTemplateHost
    {
        public FrameworkElement Root { get; private set; }

        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;

            return false;
        }

        public void AddChild(FrameworkElement child)
        {
            // Each call replaces Root, so only the last added element is kept.
            Root = child;
        }

        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        public void NotifyChildLoaded(FrameworkElement child)
        {
            // Nothing is reported when no Parent has been supplied.
            Parent?.NotifyTemplateLoaded(this);
        }

        [Parameter]
        public IDataTemplateParent Parent { get; set; }

        [Parameter]
        public object DataContext { get; set; }

        [Parameter]
        public object HostReference { get; set; }

        /// <summary>
        /// Defaults to -1 when the parent gives no index.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<WindowGearModSelectedTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildLayout);
            builder.CloseComponent();
        }

        private void BuildLayout(RenderTreeBuilder builder)
        {
            builder.AddContent(0, Body);
            // Items arrive through a binding string rather than a typed collection, which is why
            // the element type is object.
            builder.OpenComponent<ListBoxElement<object>>(1);
            builder.AddAttribute(2, "ItemsSourceBinding", "{Binding Path=SelectedPowerList}");
            builder.AddAttribute(3, "SelectedIndexBinding", "{Binding Path=SelectedPowerIndex}");
            builder.AddAttribute(4, "IsDragDropTarget", true);
            // Each item is rendered with the template registered under this key.
            builder.AddAttribute(5, "ItemTemplateKey", "PowerTemplate");
            builder.AddAttribute(6, "HorizontalScrollBarVisibility", ScrollBarVisibility.Disabled);
            builder.AddAttribute(7, "Id", 175);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(listBuilder =>
            {
                // The only child is an empty ListBoxContent; no items are declared statically
                // here.
                listBuilder.OpenComponent<ListBoxContent<object>>(0);
                listBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
