/*
 * Renders a fixed-width summary block for a data item that exposes SkillName, IconList and Name.
 * The layout's Body comes first, and then a 330-wide dock panel does two things. It places a
 * header row on top, where the bold SkillName sits between two horizontal separator lines. It
 * fills the rest with a nested dock panel that holds a horizontal strip of icons on the left and
 * the wrapping Name text beside it. The icon strip draws each IconList entry with the template
 * looked up under the key PowerIconTemplate. The component cascades itself to what it renders,
 * keeps the latest AddChild element as Root, and reports a child's load to Parent as this template
 * loading.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Windows;
using System.Windows.Controls;
using WpfLayout.Blazor;
using ColumnDefinition = WpfLayout.Blazor.ColumnDefinition;
using HorizontalAlignment = WpfLayout.Blazor.HorizontalAlignment;
using Orientation = WpfLayout.Blazor.Orientation;
using Thickness = System.Windows.Thickness;
using VerticalAlignment = WpfLayout.Blazor.VerticalAlignment;

namespace PgBuilder
{
    public class PowerFirstTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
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

        /// <summary>
        /// Visibility changes from children are accepted and ignored, and no state changes.
        /// </summary>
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
            // Cascading this instance lets rendered descendants find the layout by type. The
            // constant, ascending sequence numbers let Blazor's diffing match frames between
            // renders.
            builder.OpenComponent<CascadingValue<PowerFirstTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(layout =>
            {
                layout.AddContent(3, Body);
                layout.AddMarkupContent(4, "\r\n\r\n");
                layout.OpenComponent<DockPanel>(5);
                layout.AddAttribute(6, "Id", 121);
                // One axis is fixed at 330 and the other is NaN, left unset, so the block keeps a
                // constant size on that axis however long SkillName or Name are.
                layout.AddAttribute(7, "Dimension", new Dimension(330, double.NaN));
                layout.AddAttribute(8, "ChildContent", (RenderFragment)(panel =>
                {
                    panel.OpenComponent<DockPanelContent>(9);
                    panel.AddAttribute(10, "Dock", "Top");
                    panel.AddAttribute(11, "ChildContent", (RenderFragment)(top =>
                    {
                        top.OpenComponent<DockPanelContainer>(12);
                        // The right padding on this container and the grid's right margin are each
                        // 5, so the header ends up to 10 units short of the panel's edge on that
                        // side.
                        top.AddAttribute(13, "Padding", new Thickness(0, 0, 5, 0));
                        top.AddAttribute(14, "ChildContent", (RenderFragment)(header =>
                        {
                            header.OpenComponent<Grid>(15);
                            header.AddAttribute(16, "Id", 122);
                            header.AddAttribute(17, "Margin", new Thickness(0, 0, 5, 0));
                            // Three columns use WPF length syntax. The middle one is Auto and
                            // sizes to the skill name, and the two 1* columns split what remains
                            // equally. For example, 300 units of width with a 100-wide name leaves
                            // 100 for each separator column.
                            header.AddAttribute(18, "ColumnDefinitions", (RenderFragment)(columns =>
                            {
                                columns.OpenComponent<ColumnDefinition>(19);
                                columns.AddAttribute(20, "Width", "1*");
                                columns.CloseComponent();
                                columns.AddMarkupContent(21, "\r\n                    ");
                                columns.OpenComponent<ColumnDefinition>(22);
                                columns.AddAttribute(23, "Width", "Auto");
                                columns.CloseComponent();
                                columns.AddMarkupContent(24, "\r\n                    ");
                                columns.OpenComponent<ColumnDefinition>(25);
                                columns.AddAttribute(26, "Width", "1*");
                                columns.CloseComponent();
                            }));
                            // Column values 0, 1 and 2 tie each cell to the three definitions
                            // above, in that order.
                            header.AddAttribute(27, "Content", (RenderFragment)(cells =>
                            {
                                cells.OpenComponent<GridContent>(28);
                                cells.AddAttribute(29, "Column", 0);
                                // Padding 5 here and the separator's margin 5 are both on the
                                // right, leaving a gap of up to 10 between the left line and the
                                // skill name. The right-hand cell mirrors this on its left side.
                                cells.AddAttribute(30, "Padding", new Thickness(0, 0, 5, 0));
                                cells.AddAttribute(31, "ChildContent", (RenderFragment)(left =>
                                {
                                    left.OpenComponent<Separator>(32);
                                    left.AddAttribute(33, "Orientation", Orientation.Horizontal);
                                    left.AddAttribute(34, "Id", 123);
                                    // Stretch fills the column horizontally, and Center puts the
                                    // line at mid-height of the header row.
                                    left.AddAttribute(35, "Alignment", new Alignment(HorizontalAlignment.Stretch, VerticalAlignment.Center));
                                    left.AddAttribute(36, "Margin", new Thickness(0, 0, 5, 0));
                                    left.CloseComponent();
                                }));
                                cells.CloseComponent();
                                cells.AddMarkupContent(37, "\r\n                    ");
                                cells.OpenComponent<GridContent>(38);
                                cells.AddAttribute(39, "Column", 1);
                                cells.AddAttribute(40, "ChildContent", (RenderFragment)(skill =>
                                {
                                    skill.OpenComponent<TextBlock>(41);
                                    // No binding mode is given here, unlike the Name binding
                                    // below, which is explicitly OneWay.
                                    skill.AddAttribute(42, "TextBinding", "{Binding Path=SkillName}");
                                    skill.AddAttribute(43, "FontWeight", "Bold");
                                    skill.AddAttribute(44, "Id", 124);
                                    skill.CloseComponent();
                                }));
                                cells.CloseComponent();
                                cells.AddMarkupContent(45, "\r\n                    ");
                                cells.OpenComponent<GridContent>(46);
                                cells.AddAttribute(47, "Column", 2);
                                cells.AddAttribute(48, "Padding", new Thickness(5, 0, 0, 0));
                                cells.AddAttribute(49, "ChildContent", (RenderFragment)(right =>
                                {
                                    right.OpenComponent<Separator>(50);
                                    right.AddAttribute(51, "Orientation", Orientation.Horizontal);
                                    right.AddAttribute(52, "Id", 125);
                                    right.AddAttribute(53, "Alignment", new Alignment(HorizontalAlignment.Stretch, VerticalAlignment.Center));
                                    right.AddAttribute(54, "Margin", new Thickness(5, 0, 0, 0));
                                    right.CloseComponent();
                                }));
                                cells.CloseComponent();
                            }));
                            header.CloseComponent();
                        }));
                        top.CloseComponent();
                        top.AddMarkupContent(55, "\r\n        ");
                        top.OpenComponent<DockPanelContent>(56);
                        // This entry has Dock None and IsLast, so it is the panel's final child,
                        // not docked to an edge, and it holds the icon-and-name body.
                        top.AddAttribute(57, "Dock", "None");
                        top.AddAttribute(58, "ChildContent", (RenderFragment)(rest =>
                        {
                            rest.OpenComponent<DockPanelContainer>(59);
                            rest.AddAttribute(60, "IsLast", true);
                            rest.AddAttribute(61, "ChildContent", (RenderFragment)(body =>
                            {
                                body.OpenComponent<DockPanel>(62);
                                body.AddAttribute(63, "Id", 126);
                                body.AddAttribute(64, "ChildContent", (RenderFragment)(inner =>
                                {
                                    inner.OpenComponent<DockPanelContent>(65);
                                    // Docking the icon strip Left puts the Name text, the final
                                    // entry, to its right.
                                    inner.AddAttribute(66, "Dock", "Left");
                                    inner.AddAttribute(67, "ChildContent", (RenderFragment)(leftSide =>
                                    {
                                        leftSide.OpenComponent<DockPanelContainer>(68);
                                        leftSide.AddAttribute(69, "ChildContent", (RenderFragment)(icons =>
                                        {
                                            // Items are typed as object, so IconList entries of
                                            // any type are accepted, and each is rendered by the
                                            // template found under ItemTemplateKey rather than by
                                            // its type.
                                            icons.OpenComponent<ItemsControlElement<object>>(70);
                                            icons.AddAttribute(71, "ItemsSourceBinding", "{Binding Path=IconList}");
                                            icons.AddAttribute(72, "ItemTemplateKey", "PowerIconTemplate");
                                            // Horizontal orientation lays the icons in a single
                                            // row, and Top alignment keeps them at the top of the
                                            // row when the name beside them is taller.
                                            icons.AddAttribute(73, "PanelOrientation", Orientation.Horizontal);
                                            icons.AddAttribute(74, "Id", 127);
                                            icons.AddAttribute(75, "Alignment", new Alignment(HorizontalAlignment.Stretch, VerticalAlignment.Top));
                                            icons.AddAttribute(76, "ChildContent", (RenderFragment)(items =>
                                            {
                                                items.OpenComponent<ItemsControlContent<object>>(77);
                                                items.CloseComponent();
                                            }));
                                            icons.CloseComponent();
                                        }));
                                        leftSide.CloseComponent();
                                        leftSide.AddMarkupContent(78, "\r\n                        ");
                                        leftSide.OpenComponent<DockPanelContent>(79);
                                        leftSide.AddAttribute(80, "Dock", "None");
                                        leftSide.AddAttribute(81, "ChildContent", (RenderFragment)(fill =>
                                        {
                                            fill.OpenComponent<DockPanelContainer>(82);
                                            fill.AddAttribute(83, "IsLast", true);
                                            fill.AddAttribute(84, "ChildContent", (RenderFragment)(name =>
                                            {
                                                name.OpenComponent<TextBlock>(85);
                                                // OneWay makes the text follow changes in Name
                                                // without writing back, and TextWrap lets it break
                                                // across lines within the space left beside the
                                                // icons.
                                                name.AddAttribute(86, "TextBinding", "{Binding Path=Name, Mode=OneWay}");
                                                name.AddAttribute(87, "TextWrap", true);
                                                name.AddAttribute(88, "Id", 128);
                                                name.CloseComponent();
                                            }));
                                            fill.CloseComponent();
                                        }));
                                        leftSide.CloseComponent();
                                    }));
                                    inner.CloseComponent();
                                }));
                                body.CloseComponent();
                            }));
                            rest.CloseComponent();
                        }));
                        top.CloseComponent();
                    }));
                    panel.CloseComponent();
                }));
                layout.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
