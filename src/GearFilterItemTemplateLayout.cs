/*
 * Renders one row of a gear filter list as a Blazor render tree. Any layout body comes first, then
 * a grid holding an inner three-column grid. That grid shows a bound Index, a bound Name, and two
 * sort-order buttons in its last column. The class also serves as an IDataTemplateHost: AddChild
 * stores the root element, NotifyChildLoaded passes the load event on to Parent, and the name
 * lookup and visibility hook do nothing. Because the component cascades itself, descendants in its
 * tree can reach this same host instance.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PgBuilder;
using System;
using WpfLayout.Blazor;

namespace PgBuilder
{
    /// <summary>
    /// Apart from the Blazor parameters, Root is the only state the host members keep.
    /// </summary>
    public class GearFilterItemTemplateLayout : LayoutComponentBase, IDataTemplateHost
    {
        /// <summary>
        /// Null until AddChild runs; the private setter means AddChild is the only way it changes.
        /// </summary>
        public System.Windows.FrameworkElement Root { get; private set; }

        [Parameter]
        public IDataTemplateParent Parent { get; set; }

        [Parameter]
        public object DataContext { get; set; }

        [Parameter]
        public object HostReference { get; set; }

        /// <summary>
        /// Stays -1 unless the parent component passes a HostIndex parameter.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;

        /// <summary>
        /// Finds nothing for any name: child is always null and the result always false, so callers
        /// looking up named elements here must handle the miss.
        /// </summary>
        public bool FindChildByName(string name, out System.Windows.FrameworkElement child)
        {
            child = null;
            return false;
        }

        /// <summary>
        /// Replaces Root on every call, so if it is called more than once the last child added
        /// wins.
        /// </summary>
        public void AddChild(System.Windows.FrameworkElement child)
        {
            Root = child;
        }

        public void NotifyChildVisibilityChanged(System.Windows.FrameworkElement child, bool force)
        {
        }

        /// <summary>
        /// Reports this host to Parent, not the child. With no Parent set the call is dropped, and
        /// there is no guard, so several loaded children give several notifications.
        /// </summary>
        public void NotifyChildLoaded(System.Windows.FrameworkElement child)
        {
            Parent?.NotifyTemplateLoaded(this);
        }

        /// <summary>
        /// Each integer passed with a frame is a sequence number that Blazor uses to match frames
        /// between renders. Keep each number fixed to its source position and don't reuse numbers
        /// when adding frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Wrapping the whole tree in a CascadingValue of this instance lets descendant
            // components receive the host as a cascading parameter of this type.
            builder.OpenComponent<CascadingValue<GearFilterItemTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(body =>
            {
                // Body is the content the layout wraps; it is emitted ahead of the grid, so it
                // comes first in render order.
                body.AddContent(3, Body);
                // Whitespace-only markup between frames; it adds no elements.
                body.AddMarkupContent(4, "\r\n\r\n");
                body.OpenComponent<System.Windows.Controls.Grid>(5);
                body.AddAttribute(6, "Id", 1);
                body.AddAttribute(7, "Content", (RenderFragment)(outerCell =>
                {
                    outerCell.OpenComponent<GridContent>(8);
                    outerCell.AddAttribute(9, "Padding", new System.Windows.Thickness(0, 0, 0, 5));
                    outerCell.AddAttribute(10, "ChildContent", (RenderFragment)(itemGrid =>
                    {
                        itemGrid.OpenComponent<System.Windows.Controls.Grid>(11);
                        itemGrid.AddAttribute(12, "Id", 2);
                        itemGrid.AddAttribute(13, "Margin", new System.Windows.Thickness(0, 0, 0, 5));
                        // The row has fixed columns of 30 and 20, and the star column takes the
                        // rest. With 240 as the first Dimension value, that leaves 240 − 30 − 20 =
                        // 190.
                        itemGrid.AddAttribute(14, "Dimension", new Dimension(240, double.NaN));
                        // Cells below address these columns by index 0, 1 and 2, so reordering the
                        // definitions moves content.
                        itemGrid.AddAttribute(15, "ColumnDefinitions", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<ColumnDefinition>(16);
                            columns.AddAttribute(17, "Width", "30");
                            columns.CloseComponent();
                            columns.AddMarkupContent(18, "\r\n                    ");
                            columns.OpenComponent<ColumnDefinition>(19);
                            columns.AddAttribute(20, "Width", "1*");
                            columns.CloseComponent();
                            columns.AddMarkupContent(21, "\r\n                    ");
                            columns.OpenComponent<ColumnDefinition>(22);
                            columns.AddAttribute(23, "Width", "20");
                            columns.CloseComponent();
                        }));
                        itemGrid.AddAttribute(24, "Content", (RenderFragment)(cells =>
                        {
                            cells.OpenComponent<GridContent>(25);
                            cells.AddAttribute(26, "Column", 0);
                            cells.AddAttribute(27, "Padding", new System.Windows.Thickness(0, 0, 5, 0));
                            cells.AddAttribute(28, "ChildContent", (RenderFragment)(indexCell =>
                            {
                                indexCell.OpenComponent<System.Windows.Controls.TextBlock>(29);
                                // The text comes from the Index path of the row's data context,
                                // not from a fixed value.
                                indexCell.AddAttribute(30, "TextBinding", "{Binding Path=Index}");
                                indexCell.AddAttribute(31, "TextAlignment", TextAlignment.Center);
                                indexCell.AddAttribute(32, "Id", 3);
                                indexCell.AddAttribute(33, "Margin", new System.Windows.Thickness(0, 0, 5, 0));
                                indexCell.CloseComponent();
                            }));
                            cells.CloseComponent();
                            cells.AddMarkupContent(34, "\r\n                    ");
                            cells.OpenComponent<GridContent>(35);
                            cells.AddAttribute(36, "Column", 1);
                            cells.AddAttribute(37, "ChildContent", (RenderFragment)(nameCell =>
                            {
                                nameCell.OpenComponent<System.Windows.Controls.TextBlock>(38);
                                nameCell.AddAttribute(39, "TextBinding", "{Binding Path=Name}");
                                nameCell.AddAttribute(40, "Id", 4);
                                nameCell.CloseComponent();
                            }));
                            cells.CloseComponent();
                            cells.AddMarkupContent(41, "\r\n                    ");
                            // Both buttons go into column 2 and use the same
                            // InvertSortOrderCommand; only their image key, Id and visibility
                            // binding differ.
                            cells.OpenComponent<GridContent>(42);
                            cells.AddAttribute(43, "Column", 2);
                            cells.AddAttribute(44, "ChildContent", (RenderFragment)(ascendingCell =>
                            {
                                ascendingCell.OpenComponent<System.Windows.Controls.Button>(45);
                                ascendingCell.AddAttribute(46, "CommandKey", "InvertSortOrderCommand");
                                ascendingCell.AddAttribute(47, "ImageKey", "imgAscending");
                                ascendingCell.AddAttribute(48, "Id", 5);
                                // Binds visibility to IsDescending through convBooleanToObject
                                // with VisibleCollapsed. The descending button binds the same path
                                // but uses CollapsedVisible, the same two words in the other
                                // order.
                                ascendingCell.AddAttribute(49, "VisibilityBinding", "{Binding Path=IsDescending, Converter=convBooleanToObject, ConverterParameter={StaticResource VisibleCollapsed}}");
                                ascendingCell.AddAttribute(50, "Dimension", new Dimension(24, 24));
                                ascendingCell.CloseComponent();
                            }));
                            cells.CloseComponent();
                            cells.AddMarkupContent(51, "\r\n                    ");
                            cells.OpenComponent<GridContent>(52);
                            cells.AddAttribute(53, "Column", 2);
                            cells.AddAttribute(54, "ChildContent", (RenderFragment)(descendingCell =>
                            {
                                descendingCell.OpenComponent<System.Windows.Controls.Button>(55);
                                descendingCell.AddAttribute(56, "CommandKey", "InvertSortOrderCommand");
                                descendingCell.AddAttribute(57, "ImageKey", "imgDescending");
                                descendingCell.AddAttribute(58, "Id", 6);
                                descendingCell.AddAttribute(59, "VisibilityBinding", "{Binding Path=IsDescending, Converter=convBooleanToObject, ConverterParameter={StaticResource CollapsedVisible}}");
                                descendingCell.AddAttribute(60, "Dimension", new Dimension(24, 24));
                                descendingCell.CloseComponent();
                            }));
                            cells.CloseComponent();
                        }));
                        itemGrid.CloseComponent();
                    }));
                    outerCell.CloseComponent();
                }));
                body.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
