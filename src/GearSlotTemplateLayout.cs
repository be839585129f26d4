/*
 * Renders the simplest gear slot template: after any layout body, a single TextBlock bound to
 * Name. Its host members match the other layouts: AddChild sets Root, NotifyChildLoaded reports
 * this host to Parent, and FindChildByName always returns false.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PgBuilder;
using WpfLayout.Blazor;

namespace PgBuilder
{
    public class GearSlotTemplateLayout : LayoutComponentBase, IDataTemplateHost
    {
        public System.Windows.FrameworkElement Root { get; private set; }

        [Parameter]
        public IDataTemplateParent Parent { get; set; }

        [Parameter]
        public object DataContext { get; set; }

        [Parameter]
        public object HostReference { get; set; }

        [Parameter]
        public int HostIndex { get; set; } = -1;

        public bool FindChildByName(string name, out System.Windows.FrameworkElement child)
        {
            child = null;
            return false;
        }

        public void AddChild(System.Windows.FrameworkElement child)
        {
            Root = child;
        }

        public void NotifyChildVisibilityChanged(System.Windows.FrameworkElement child, bool force)
        {
        }

        public void NotifyChildLoaded(System.Windows.FrameworkElement child)
        {
            // Passes this host rather than the loaded child; with a null Parent, no notification
            // is sent.
            Parent?.NotifyTemplateLoaded(this);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<GearSlotTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(body =>
            {
                body.AddContent(3, Body);
                body.AddMarkupContent(4, "\r\n\r\n");
                body.OpenComponent<System.Windows.Controls.TextBlock>(5);
                // The text is bound to the Name path of the data context, so it follows that
                // object rather than being fixed here.
                body.AddAttribute(6, "TextBinding", "{Binding Path=Name}");
                body.AddAttribute(7, "Id", 194);
                body.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
