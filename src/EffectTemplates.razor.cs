/*
 * Two layout components render effects: a tooltip that shows a name above a description, and a 64
 * by 64 grid cell that shows an icon. Both follow the host pattern of the ability layouts. Each
 * cascades itself, renders its Body, keeps the last element passed to AddChild as Root, and passes
 * child loading on to its Parent. Bindings and the tooltip key are supplied as plain strings, so
 * nothing in these classes resolves them.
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
    /// 'effect' tooltip template
    /// </summary>
    public class EffectToolTipTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
    {
        /// <summary>
        /// Parent may be null, and NotifyChildLoaded skips the notification in that case.
        /// </summary>
        [Parameter]
        public IDataTemplateParent Parent { get; set; }

        [Parameter]
        public object DataContext { get; set; }

        [Parameter]
        public object HostReference { get; set; }

        [Parameter]
        public int HostIndex { get; set; } = -1;

        /// <summary>
        /// Root starts out null and is replaced on every AddChild call.
        /// </summary>
        public FrameworkElement Root { get; private set; }

        /// <summary>
        /// The lookup always fails: child becomes null and false is returned, whatever name is
        /// given.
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

        /// <summary>
        /// This notification is ignored.
        /// </summary>
        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        /// <summary>
        /// Whichever child loads, the template itself is what gets reported to Parent.
        /// </summary>
        public void NotifyChildLoaded(FrameworkElement child)
        {
            Parent?.NotifyTemplateLoaded(this);
        }

        /// <summary>
        /// The tree nests a black Border, a DockPanel, a Top section with the name and a filling
        /// section with the description; its sequence numbers run from 0 to 39 and must stay stable
        /// for Blazor's diff.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<EffectToolTipTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(valueContent =>
            {
                valueContent.AddContent(3, Body);
                valueContent.AddMarkupContent(4, "\r\n\r\n");
                valueContent.OpenComponent<Border>(5);
                valueContent.AddAttribute(6, "BackgroundColor", "#000000FF");
                // Thickness(5) pads all four sides by 5 units, and the DockPanel inside adds its
                // own uniform 5-unit margin.
                valueContent.AddAttribute(7, "Padding", new Thickness(5));
                valueContent.AddAttribute(8, "Id", 107);
                valueContent.AddAttribute(9, "ChildContent", (RenderFragment)(borderContent =>
                {
                    borderContent.OpenComponent<DockPanel>(10);
                    borderContent.AddAttribute(11, "Id", 108);
                    borderContent.AddAttribute(12, "Margin", new Thickness(5));
                    borderContent.AddAttribute(13, "ChildContent", (RenderFragment)(panelContent =>
                    {
                        panelContent.OpenComponent<DockPanelContent>(14);
                        // This section docks its content at the top, so the name comes first.
                        panelContent.AddAttribute(15, "Dock", "Top");
                        panelContent.AddAttribute(16, "ChildContent", (RenderFragment)(topContent =>
                        {
                            topContent.OpenComponent<DockPanelContainer>(17);
                            topContent.AddAttribute(18, "ChildContent", (RenderFragment)(nameContent =>
                            {
                                nameContent.OpenComponent<TextBlock>(19);
                                // The name is bound through the Name path as bold text in a yellow
                                // hex colour, with wrapping enabled.
                                nameContent.AddAttribute(20, "TextBinding", "{Binding Path=Name}");
                                nameContent.AddAttribute(21, "FontWeight", "Bold");
                                nameContent.AddAttribute(22, "ForegroundColor", "#FFFF00FF");
                                nameContent.AddAttribute(23, "TextWrap", true);
                                nameContent.AddAttribute(24, "Id", 109);
                                nameContent.CloseComponent();
                            }));
                            topContent.CloseComponent();
                            // This whitespace markup and the section opened next are added inside
                            // the Top section's fragment.
                            topContent.AddMarkupContent(25, "\r\n            ");
                            // This second DockPanelContent sits within the Top section's content,
                            // after that section's container has closed, so the description
                            // section is nested in the Top section rather than being a direct
                            // sibling under the DockPanel.
                            topContent.OpenComponent<DockPanelContent>(26);
                            topContent.AddAttribute(27, "Dock", "None");
                            topContent.AddAttribute(28, "ChildContent", (RenderFragment)(fillContent =>
                            {
                                fillContent.OpenComponent<DockPanelContainer>(29);
                                fillContent.AddAttribute(30, "IsLast", true);
                                // The Thickness(0, 5, 0, 0) here adds 5 units at the top only, and
                                // the TextBlock's margin adds another 5 units at the top.
                                fillContent.AddAttribute(31, "Padding", new Thickness(0, 5, 0, 0));
                                fillContent.AddAttribute(32, "ChildContent", (RenderFragment)(descriptionContent =>
                                {
                                    descriptionContent.OpenComponent<TextBlock>(33);
                                    descriptionContent.AddAttribute(34, "TextBinding", "{Binding Path=Description}");
                                    descriptionContent.AddAttribute(35, "ForegroundColor", "#FFFFFFFF");
                                    descriptionContent.AddAttribute(36, "TextWrap", true);
                                    descriptionContent.AddAttribute(37, "Id", 110);
                                    descriptionContent.AddAttribute(38, "Margin", new Thickness(0, 5, 0, 0));
                                    // The description's two-argument Dimension gets 200 first and
                                    // NaN second.
                                    descriptionContent.AddAttribute(39, "Dimension", new Dimension(200, double.NaN));
                                    descriptionContent.CloseComponent();
                                }));
                                fillContent.CloseComponent();
                            }));
                            topContent.CloseComponent();
                        }));
                        panelContent.CloseComponent();
                    }));
                    borderContent.CloseComponent();
                }));
                valueContent.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// 'effect' cell
    /// </summary>
    public class EffectTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
    {
        [Parameter]
        public IDataTemplateParent Parent { get; set; }

        [Parameter]
        public object DataContext { get; set; }

        /// <summary>
        /// HostReference is only stored as a component parameter and is not read inside this class.
        /// </summary>
        [Parameter]
        public object HostReference { get; set; }

        /// <summary>
        /// HostIndex defaults to -1 when the caller does not pass it.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;

        public FrameworkElement Root { get; private set; }

        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;

            return false;
        }

        /// <summary>
        /// Only the most recently added child is kept as Root.
        /// </summary>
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

        /// <summary>
        /// This is a single Grid cell with an icon Image, and its sequence numbers run from 0 to
        /// 17.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<EffectTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(valueContent =>
            {
                valueContent.AddContent(3, Body);
                valueContent.AddMarkupContent(4, "\r\n\r\n");
                valueContent.OpenComponent<Grid>(5);
                valueContent.AddAttribute(6, "Id", 195);
                valueContent.AddAttribute(7, "Content", (RenderFragment)(gridContent =>
                {
                    gridContent.OpenComponent<GridContent>(8);
                    // Thickness(5, 5, 5, 0) pads left, top and right by 5 units and leaves the
                    // bottom at 0; the Image margin below repeats the same value.
                    gridContent.AddAttribute(9, "Padding", new Thickness(5, 5, 5, 0));
                    gridContent.AddAttribute(10, "ChildContent", (RenderFragment)(cellContent =>
                    {
                        cellContent.OpenComponent<Image>(11);
                        // The icon comes from the IconId path through the converter key
                        // convIdToImageSource, both given as one binding string.
                        cellContent.AddAttribute(12, "SourceBinding", "{Binding Path=IconId, Converter=convIdToImageSource}");
                        cellContent.AddAttribute(13, "Id", 196);
                        cellContent.AddAttribute(14, "ContextMenuBinding", "{Binding Path=EffectContextMenu}");
                        // The tooltip is named by the key EffectToolTip, and this class does not
                        // check that a template with that key exists.
                        cellContent.AddAttribute(15, "ToolTipKey", "EffectToolTip");
                        cellContent.AddAttribute(16, "Margin", new Thickness(5, 5, 5, 0));
                        // Dimension(64, 64) gives this icon the same two values as the small
                        // ability image and placeholder.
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
