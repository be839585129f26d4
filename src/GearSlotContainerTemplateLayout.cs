/*
 * Renders one gear slot as a Blazor render tree. Any layout body comes first, then two nested
 * grids that wrap a left-aligned grid 1140 wide with four columns. Each column holds a
 * ContentPresenter that names another template by key: an item template, a selected-mod template,
 * a management template and a mod-list template. The code here only places those templates side by
 * side. Its IDataTemplateHost members work like those of the other layouts: AddChild keeps the
 * latest element as Root, NotifyChildLoaded reports this host to Parent, and name lookup and
 * visibility changes have no effect.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PgBuilder;
using WpfLayout.Blazor;

namespace PgBuilder
{
    /// <summary>
    /// Apart from the Blazor parameters, Root is the only state the host members keep.
    /// </summary>
    public class GearSlotContainerTemplateLayout : LayoutComponentBase, IDataTemplateHost
    {
        /// <summary>
        /// Null until AddChild runs, and changed only there.
        /// </summary>
        public System.Windows.FrameworkElement Root { get; private set; }

        [Parameter]
        public IDataTemplateParent Parent { get; set; }

        [Parameter]
        public object DataContext { get; set; }

        [Parameter]
        public object HostReference { get; set; }

        /// <summary>
        /// Stays -1 unless the parent component supplies HostIndex.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;

        /// <summary>
        /// Returns false with a null child for every name, so no element in this slot can be looked
        /// up this way.
        /// </summary>
        public bool FindChildByName(string name, out System.Windows.FrameworkElement child)
        {
            child = null;
            return false;
        }

        /// <summary>
        /// Overwrites Root each time; with several calls only the last child is kept.
        /// </summary>
        public void AddChild(System.Windows.FrameworkElement child)
        {
            Root = child;
        }

        public void NotifyChildVisibilityChanged(System.Windows.FrameworkElement child, bool force)
        {
        }

        /// <summary>
        /// Forwards this host, not the child, and does nothing when Parent is null.
        /// </summary>
        public void NotifyChildLoaded(System.Windows.FrameworkElement child)
        {
            Parent?.NotifyTemplateLoaded(this);
        }

        /// <summary>
        /// Sequence numbers run in source order and must stay fixed per position so Blazor can diff
        /// frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Cascades this instance so descendants can take the host as a cascading parameter.
            builder.OpenComponent<CascadingValue<GearSlotContainerTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(body =>
            {
                body.AddContent(3, Body);
                body.AddMarkupContent(4, "\r\n\r\n");
                body.OpenComponent<System.Windows.Controls.Grid>(5);
                body.AddAttribute(6, "Id", 187);
                body.AddAttribute(7, "Content", (RenderFragment)(outerCell =>
                {
                    outerCell.OpenComponent<GridContent>(8);
                    // Thickness(5) applies 5 on all four sides; the grid below also uses a uniform
                    // margin of 5.
                    outerCell.AddAttribute(9, "Padding", new System.Windows.Thickness(5));
                    outerCell.AddAttribute(10, "ChildContent", (RenderFragment)(frameGrid =>
                    {
                        frameGrid.OpenComponent<System.Windows.Controls.Grid>(11);
                        frameGrid.AddAttribute(12, "Id", 188);
                        frameGrid.AddAttribute(13, "Margin", new System.Windows.Thickness(5));
                        frameGrid.AddAttribute(14, "Content", (RenderFragment)(frameCell =>
                        {
                            frameCell.OpenComponent<GridContent>(15);
                            frameCell.AddAttribute(16, "ChildContent", (RenderFragment)(slotGrid =>
                            {
                                slotGrid.OpenComponent<System.Windows.Controls.Grid>(17);
                                slotGrid.AddAttribute(18, "Id", 189);
                                // With a fixed 1140 width and left alignment, the grid keeps that
                                // width at the left edge instead of stretching sideways, while it
                                // still stretches vertically.
                                slotGrid.AddAttribute(19, "Alignment", new Alignment(HorizontalAlignment.Left, VerticalAlignment.Stretch));
                                slotGrid.AddAttribute(20, "Dimension", new Dimension(1140, double.NaN));
                                // Column 0 is fixed at 300 and column 2 sizes to its content. The
                                // two 1* columns split what remains equally: if column 2 needs
                                // 200, each gets (1140 − 300 − 200) / 2 = 320.
                                slotGrid.AddAttribute(21, "ColumnDefinitions", (RenderFragment)(columns =>
                                {
                                    columns.OpenComponent<ColumnDefinition>(22);
                                    columns.AddAttribute(23, "Width", "300");
                                    columns.CloseComponent();
                                    columns.AddMarkupContent(24, "\r\n                                ");
                                    columns.OpenComponent<ColumnDefinition>(25);
                                    columns.AddAttribute(26, "Width", "1*");
                                    columns.CloseComponent();
                                    columns.AddMarkupContent(27, "\r\n                                ");
                                    columns.OpenComponent<ColumnDefinition>(28);
                                    columns.AddAttribute(29, "Width", "Auto");
                                    columns.CloseComponent();
                                    columns.AddMarkupContent(30, "\r\n                                ");
                                    columns.OpenComponent<ColumnDefinition>(31);
                                    columns.AddAttribute(32, "Width", "1*");
                                    columns.CloseComponent();
                                }));
                                // Each GridContent picks its column through the Column attribute,
                                // 0 to 3, one presenter per column.
                                slotGrid.AddAttribute(33, "Content", (RenderFragment)(cells =>
                                {
                                    cells.OpenComponent<GridContent>(34);
                                    cells.AddAttribute(35, "Column", 0);
                                    cells.AddAttribute(36, "Padding", new System.Windows.Thickness(0, 0, 10, 0));
                                    cells.AddAttribute(37, "ChildContent", (RenderFragment)(itemCell =>
                                    {
                                        itemCell.OpenComponent<System.Windows.Controls.ContentPresenter>(38);
                                        // The layout of the item comes from the template named by
                                        // this key, not from this render tree.
                                        itemCell.AddAttribute(39, "ContentTemplateKey", "WindowGearItemTemplate");
                                        itemCell.AddAttribute(40, "Id", 190);
                                        itemCell.AddAttribute(41, "Margin", new System.Windows.Thickness(0, 0, 10, 0));
                                        itemCell.CloseComponent();
                                    }));
                                    cells.CloseComponent();
                                    cells.AddMarkupContent(42, "\r\n                                ");
                                    cells.OpenComponent<GridContent>(43);
                                    cells.AddAttribute(44, "Column", 1);
                                    cells.AddAttribute(45, "ChildContent", (RenderFragment)(selectedCell =>
                                    {
                                        selectedCell.OpenComponent<System.Windows.Controls.ContentPresenter>(46);
                                        selectedCell.AddAttribute(47, "ContentTemplateKey", "WindowGearModSelectedTemplate");
                                        selectedCell.AddAttribute(48, "Id", 191);
                                        selectedCell.CloseComponent();
                                    }));
                                    cells.CloseComponent();
                                    cells.AddMarkupContent(49, "\r\n                                ");
                                    cells.OpenComponent<GridContent>(50);
                                    cells.AddAttribute(51, "Column", 2);
                                    // Padding and margin both set 10 on the left and right,
                                    // spacing the Auto-sized management template from its
                                    // star-sized neighbours.
                                    cells.AddAttribute(52, "Padding", new System.Windows.Thickness(10, 0, 10, 0));
                                    cells.AddAttribute(53, "ChildContent", (RenderFragment)(managementCell =>
                                    {
                                        managementCell.OpenComponent<System.Windows.Controls.ContentPresenter>(54);
                                        managementCell.AddAttribute(55, "ContentTemplateKey", "WindowGearModManagementTemplate");
                                        managementCell.AddAttribute(56, "Id", 192);
                                        managementCell.AddAttribute(57, "Margin", new System.Windows.Thickness(10, 0, 10, 0));
                                        managementCell.CloseComponent();
                                    }));
                                    cells.CloseComponent();
                                    cells.AddMarkupContent(58, "\r\n                                ");
                                    cells.OpenComponent<GridContent>(59);
                                    cells.AddAttribute(60, "Column", 3);
                                    cells.AddAttribute(61, "ChildContent", (RenderFragment)(listCell =>
                                    {
                                        listCell.OpenComponent<System.Windows.Controls.ContentPresenter>(62);
                                        // The mod list fills the last star column, which gets the
                                        // same share as column 1.
                                        listCell.AddAttribute(63, "ContentTemplateKey", "WindowGearModListTemplate");
                                        listCell.AddAttribute(64, "Id", 193);
                                        listCell.CloseComponent();
                                    }));
                                    cells.CloseComponent();
                                }));
                                slotGrid.CloseComponent();
                            }));
                            frameCell.CloseComponent();
                        }));
                        frameGrid.CloseComponent();
                    }));
                    outerCell.CloseComponent();
                }));
                body.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
