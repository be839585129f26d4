/*
 * Renders a WPF-style layout as a Blazor render tree. The tree cascades this component to its
 * descendants, renders the layout Body, and then adds a horizontally scrolling ScrollViewer.
 * Inside it, a left-docked DockPanel holds a vertical list of BuildEffect items and, below it, an
 * "Add Buff" button. The list is bound to SelectedEffectList, and the button runs AddEffectCommand
 * and is enabled through IsEffectListNotFull. As a template host, the component keeps the last
 * element passed to AddChild as Root and reports child loads to Parent.
 */
#pragma warning disable 1591

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Windows;
using System.Windows.Controls;
using WpfLayout.Blazor;

namespace PgBuilder
{
    /// <summary>
    /// Serves both as a Blazor layout and as a data template host that nested elements reach
    /// through the cascading value built in BuildRenderTree.
    /// </summary>
    public class WindowEffectsTopTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
    {

        /// <summary>
        /// Receives NotifyTemplateLoaded when a child finishes loading; when null, that
        /// notification is skipped.
        /// </summary>
        [Parameter]
        public IDataTemplateParent Parent { get; set; }

        /// <summary>
        /// The DataContext associated with the control.
        /// </summary>
        [Parameter]
        public object DataContext { get; set; }

        /// <summary>
        /// Gets the root element of this host.
        /// </summary>
        public FrameworkElement Root { get; private set; }

        /// <summary>
        /// Gets or sets a reference to the host that was populating the data template.
        /// </summary>
        [Parameter]
        public object HostReference { get; set; }

        /// <summary>
        /// Gets or sets the item index if using an item control to build items.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;

        /// <summary>
        /// Always sets child to null and returns false, so a lookup by name through this host never
        /// finds an element.
        /// </summary>
        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;
            return false;
        }

        public void AddChild(FrameworkElement child)
        {
            // Each call overwrites Root, so only the most recently added element is kept.
            this.Root = child;
        }

        /// <summary>
        /// Visibility changes are ignored whatever the value of force.
        /// </summary>
        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        public void NotifyChildLoaded(FrameworkElement child)
        {
            // The notification passes this host, not the loaded child, so Parent learns that the
            // whole template has loaded.
            this.Parent?.NotifyTemplateLoaded(this);
        }

        /// <summary>
        /// The sequence numbers 0 to 41 are literal and rise in source order, which Blazor's
        /// diffing relies on to match frames between renders. Any added frame needs a number that
        /// keeps that order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Cascading this instance by its concrete type lets descendant components find their
            // host without an explicit parameter.
            builder.OpenComponent<CascadingValue<WindowEffectsTopTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                // Body is emitted before the ScrollViewer, so layout content always precedes the
                // built tree.
                content.AddContent(3, Body);

                content.OpenComponent<ScrollViewer>(4);
                content.AddAttribute(5, "HorizontalScrollBarVisibility", WpfLayout.Blazor.ScrollBarVisibility.Auto);
                // Only horizontal scrolling is allowed here.
                content.AddAttribute(6, "VerticalScrollBarVisibility", WpfLayout.Blazor.ScrollBarVisibility.Disabled);
                content.AddAttribute(7, "Padding", new Thickness(0, 6, 0, 0));
                // Each element gets its own numeric Id, 201 to 204 in this layout.
                content.AddAttribute(8, "Id", 201);
                content.AddAttribute(9, "ChildContent", (RenderFragment)(scroll =>
                {
                    scroll.OpenComponent<DockPanel>(10);
                    scroll.AddAttribute(11, "LastChildFill", false);
                    scroll.AddAttribute(12, "Id", 202);
                    // Stretches across the width but sits at the top, so the panel does not fill
                    // the viewer's height.
                    scroll.AddAttribute(13, "Alignment", new Alignment(WpfLayout.Blazor.HorizontalAlignment.Stretch, WpfLayout.Blazor.VerticalAlignment.Top));
                    scroll.AddAttribute(14, "Margin", new Thickness(0, 6, 0, 0));
                    scroll.AddAttribute(15, "ChildContent", (RenderFragment)(dock =>
                    {
                        dock.OpenComponent<DockPanelContent>(16);
                        dock.AddAttribute(17, "Dock", "Left");
                        dock.AddAttribute(18, "ChildContent", (RenderFragment)(docked =>
                        {
                            // Two DockPanelContainer siblings share one left-docked content; the
                            // list comes first and the button second.
                            docked.OpenComponent<DockPanelContainer>(19);
                            docked.AddAttribute(20, "Padding", new Thickness(5, 0, 0, 0));
                            docked.AddAttribute(21, "ChildContent", (RenderFragment)(list =>
                            {
                                list.OpenComponent<ItemsControlElement<BuildEffect>>(22);
                                // Bindings are passed as WPF-style markup strings. Items come from
                                // SelectedEffectList, and each is rendered with the EffectTemplate
                                // resource.
                                list.AddAttribute(23, "ItemsSourceBinding", "{Binding Path=SelectedEffectList}");
                                list.AddAttribute(24, "ItemTemplateKey", "EffectTemplate");
                                list.AddAttribute(25, "PanelOrientation", WpfLayout.Blazor.Orientation.Vertical);
                                list.AddAttribute(26, "Id", 203);
                                list.AddAttribute(27, "Margin", new Thickness(5, 0, 0, 0));
                                list.AddAttribute(28, "ChildContent", (RenderFragment)(items =>
                                {
                                    // The type argument BuildEffect must match the enclosing
                                    // ItemsControlElement.
                                    items.OpenComponent<ItemsControlContent<BuildEffect>>(29);
                                    items.CloseComponent();
                                }));
                                list.CloseComponent();
                            }));
                            docked.CloseComponent();

                            docked.OpenComponent<DockPanelContainer>(30);
                            // Marks this container as the final one in the dock sequence.
                            docked.AddAttribute(31, "IsLast", true);
                            docked.AddAttribute(32, "Padding", new Thickness(10, 5, 0, 0));
                            docked.AddAttribute(33, "ChildContent", (RenderFragment)(last =>
                            {
                                last.OpenComponent<Button>(34);
                                last.AddAttribute(35, "CommandKey", "AddEffectCommand");
                                last.AddAttribute(36, "Content", "Add Buff");
                                last.AddAttribute(37, "Id", 204);
                                // The button is enabled only while IsEffectListNotFull resolves to
                                // true.
                                last.AddAttribute(38, "IsEnabledBinding", "{Binding Path=IsEffectListNotFull}");
                                last.AddAttribute(39, "Alignment", new Alignment(WpfLayout.Blazor.HorizontalAlignment.Left, WpfLayout.Blazor.VerticalAlignment.Top));
                                last.AddAttribute(40, "Margin", new Thickness(10, 5, 0, 0));
                                // Gives the button a fixed size of 80 by 26 rather than letting it
                                // size to its content.
                                last.AddAttribute(41, "Dimension", new Dimension(80, 26));
                                last.CloseComponent();
                            }));
                            docked.CloseComponent();
                        }));
                        dock.CloseComponent();
                    }));
                    scroll.CloseComponent();
                }));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

    }
}
