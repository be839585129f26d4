/*
 * Describes a "Skills" group box as a render tree, with two labelled combo boxes in a two-column,
 * two-row grid. Both combo boxes list SkillList, and each keeps its own selected index. The
 * component passes itself down as a cascading value so that descendants can reach it. Whatever
 * element is handed to AddChild becomes Root. A load notification from a child is forwarded to
 * Parent, with this host as the argument.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Net.Http.Json;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CommonLib;
using WpfLayout.Blazor;
using Layout = WpfLayout.Blazor;

namespace PgBuilder
{
    public class WindowSettingSkillsTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
    {
        /// <summary>
        /// Set only through AddChild, so it stays null until some element calls that method.
        /// </summary>
        public FrameworkElement Root { get; private set; }

        [Parameter]
        public IDataTemplateParent Parent { get; set; }

        [Parameter]
        public object DataContext { get; set; }

        [Parameter]
        public object HostReference { get; set; }

        /// <summary>
        /// Stays -1 when the caller does not supply this parameter.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;

        /// <summary>
        /// Every lookup fails here: the out value is set to null and the method returns false,
        /// whatever name is passed.
        /// </summary>
        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;
            return false;
        }

        /// <summary>
        /// Each call overwrites Root, so the element passed last wins.
        /// </summary>
        public void AddChild(FrameworkElement child) => Root = child;
        /// <summary>
        /// Deliberately empty, so visibility changes of the child are ignored by this host.
        /// </summary>
        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force) { }
        /// <summary>
        /// Passes this host to Parent rather than the child element; when Parent is null nothing
        /// happens.
        /// </summary>
        public void NotifyChildLoaded(FrameworkElement child) => Parent?.NotifyTemplateLoaded(this);

        /// <summary>
        /// Every sequence number is a fixed literal tied to its source position, and they rise
        /// through the method. Blazor's diffing relies on that, so a new element needs new numbers
        /// rather than reused ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Wrapping the whole tree in a CascadingValue of this type lets descendant components
            // receive this instance as a cascading parameter.
            builder.OpenComponent<CascadingValue<WindowSettingSkillsTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                // Body is rendered inside the cascade and before the group box, so layout-page
                // content also sees the cascaded host.
                content.AddContent(3, Body);
                content.OpenComponent<GroupBox>(4);
                content.AddAttribute(5, "HeaderInit", "Skills");
                content.AddAttribute(6, "BackgroundColor", "#FFFFFFFF");
                content.AddAttribute(7, "Padding", new Thickness(5));
                content.AddAttribute(8, "Id", 237);
                content.AddAttribute(9, "ChildContent", (RenderFragment)(group =>
                {
                    group.OpenComponent<Grid>(10);
                    group.AddAttribute(11, "Id", 238);
                    group.AddAttribute(12, "Alignment", new Layout.Alignment(Layout.HorizontalAlignment.Stretch, Layout.VerticalAlignment.Top));
                    group.AddAttribute(13, "Margin", new Thickness(5));
                    // Widths are given as strings: 80 for the label column and 160 for the combo
                    // column, 240 in all.
                    group.AddAttribute(14, "ColumnDefinitions", (RenderFragment)(columns =>
                    {
                        columns.OpenComponent<Layout.ColumnDefinition>(15);
                        columns.AddAttribute(16, "Width", "80");
                        columns.CloseComponent();
                        columns.OpenComponent<Layout.ColumnDefinition>(17);
                        columns.AddAttribute(18, "Width", "160");
                        columns.CloseComponent();
                    }));
                    // The two rows carry no attributes, so their heights come from RowDefinition's
                    // own defaults.
                    group.AddAttribute(19, "RowDefinitions", (RenderFragment)(rows =>
                    {
                        rows.OpenComponent<Layout.RowDefinition>(20);
                        rows.CloseComponent();
                        rows.OpenComponent<Layout.RowDefinition>(21);
                        rows.CloseComponent();
                    }));
                    // Four cells are placed by Column/Row: (0,0) "Primary:" label, (1,0) first
                    // combo, (0,1) "Secondary:" label and (1,1) second combo.
                    group.AddAttribute(22, "Content", (RenderFragment)(cells =>
                    {
                        cells.OpenComponent<GridContent>(23);
                        cells.AddAttribute(24, "Column", 0);
                        cells.AddAttribute(25, "Row", 0);
                        cells.AddAttribute(26, "ChildContent", (RenderFragment)(cell =>
                        {
                            cell.OpenComponent<TextBlock>(27);
                            cell.AddAttribute(28, "TextInit", "Primary:");
                            cell.AddAttribute(29, "TextAlignment", Layout.TextAlignment.Center);
                            cell.AddAttribute(30, "Id", 239);
                            cell.AddAttribute(31, "Alignment", new Layout.Alignment(Layout.HorizontalAlignment.Stretch, Layout.VerticalAlignment.Center));
                            cell.CloseComponent();
                        }));
                        cells.CloseComponent();

                        cells.OpenComponent<GridContent>(32);
                        cells.AddAttribute(33, "Column", 1);
                        cells.AddAttribute(34, "Row", 0);
                        // Left padding 5 on the cell and left margin 5 on the inner grid are both
                        // set, separating the combo from its label.
                        cells.AddAttribute(35, "Padding", new Thickness(5, 0, 0, 0));
                        cells.AddAttribute(36, "ChildContent", (RenderFragment)(cell =>
                        {
                            cell.OpenComponent<Grid>(37);
                            cell.AddAttribute(38, "Id", 240);
                            cell.AddAttribute(39, "Alignment", new Layout.Alignment(Layout.HorizontalAlignment.Stretch, Layout.VerticalAlignment.Center));
                            cell.AddAttribute(40, "Margin", new Thickness(5, 0, 0, 0));
                            // Neither GridContent in this inner grid sets Column or Row, and the
                            // grid defines none. Both children therefore land wherever GridContent
                            // places content by default.
                            cell.AddAttribute(41, "Content", (RenderFragment)(inner =>
                            {
                                inner.OpenComponent<GridContent>(42);
                                inner.AddAttribute(43, "ChildContent", (RenderFragment)(item =>
                                {
                                    item.OpenComponent<ComboBoxElement<BuildSkill>>(44);
                                    // The binding is passed as a text string in binding syntax.
                                    // Both combos bind to the same SkillList, so they choose from
                                    // one list but store separate indices.
                                    item.AddAttribute(45, "ItemsSourceBinding", "{Binding Path=SkillList}");
                                    // Selection goes to SelectedSkillIndex1; the second combo uses
                                    // SelectedSkillIndex2, which is its only functional difference
                                    // from this one.
                                    item.AddAttribute(46, "SelectedIndexBinding", "{Binding Path=SelectedSkillIndex1}");
                                    // Both combos use the same selector key, "selSkillTemplate",
                                    // so items appear the same way in each.
                                    item.AddAttribute(47, "ItemTemplateSelectorKey", "selSkillTemplate");
                                    item.AddAttribute(48, "Id", 241);
                                    item.AddAttribute(49, "ChildContent", (RenderFragment)(combo =>
                                    {
                                        // The content component gets no attributes; everything it
                                        // needs must come from its parent element.
                                        combo.OpenComponent<ComboBoxContent<BuildSkill>>(50);
                                        combo.CloseComponent();
                                    }));
                                    item.CloseComponent();
                                }));
                                inner.CloseComponent();
                                inner.OpenComponent<GridContent>(51);
                                inner.AddAttribute(52, "ChildContent", (RenderFragment)(item =>
                                {
                                    // The control gets only an Id and shares the inner grid with
                                    // the combo box.
                                    item.OpenComponent<CustomControls.InitControl>(53);
                                    item.AddAttribute(54, "Id", 242);
                                    item.CloseComponent();
                                }));
                                inner.CloseComponent();
                            }));
                            cell.CloseComponent();
                        }));
                        cells.CloseComponent();

                        cells.OpenComponent<GridContent>(55);
                        cells.AddAttribute(56, "Column", 0);
                        cells.AddAttribute(57, "Row", 1);
                        // Row 1 cells carry a top inset of 5 to set them apart from row 0; the
                        // label repeats that inset as a margin.
                        cells.AddAttribute(58, "Padding", new Thickness(0, 5, 0, 0));
                        cells.AddAttribute(59, "ChildContent", (RenderFragment)(cell =>
                        {
                            cell.OpenComponent<TextBlock>(60);
                            cell.AddAttribute(61, "TextInit", "Secondary:");
                            cell.AddAttribute(62, "TextAlignment", Layout.TextAlignment.Center);
                            cell.AddAttribute(63, "Id", 243);
                            cell.AddAttribute(64, "Alignment", new Layout.Alignment(Layout.HorizontalAlignment.Stretch, Layout.VerticalAlignment.Center));
                            cell.AddAttribute(65, "Margin", new Thickness(0, 5, 0, 0));
                            cell.CloseComponent();
                        }));
                        cells.CloseComponent();

                        cells.OpenComponent<GridContent>(66);
                        cells.AddAttribute(67, "Column", 1);
                        cells.AddAttribute(68, "Row", 1);
                        // Padding (5,5,0,0) joins the left inset used in column 1 with the top
                        // inset used in row 1.
                        cells.AddAttribute(69, "Padding", new Thickness(5, 5, 0, 0));
                        cells.AddAttribute(70, "ChildContent", (RenderFragment)(cell =>
                        {
                            cell.OpenComponent<Grid>(71);
                            cell.AddAttribute(72, "Id", 244);
                            cell.AddAttribute(73, "Alignment", new Layout.Alignment(Layout.HorizontalAlignment.Stretch, Layout.VerticalAlignment.Center));
                            cell.AddAttribute(74, "Margin", new Thickness(5, 5, 0, 0));
                            cell.AddAttribute(75, "Content", (RenderFragment)(inner =>
                            {
                                inner.OpenComponent<GridContent>(76);
                                inner.AddAttribute(77, "ChildContent", (RenderFragment)(item =>
                                {
                                    item.OpenComponent<ComboBoxElement<BuildSkill>>(78);
                                    item.AddAttribute(79, "ItemsSourceBinding", "{Binding Path=SkillList}");
                                    // Writes the second selection to SelectedSkillIndex2 while
                                    // reading the same SkillList.
                                    item.AddAttribute(80, "SelectedIndexBinding", "{Binding Path=SelectedSkillIndex2}");
                                    item.AddAttribute(81, "ItemTemplateSelectorKey", "selSkillTemplate");
                                    item.AddAttribute(82, "Id", 245);
                                    item.AddAttribute(83, "ChildContent", (RenderFragment)(combo =>
                                    {
                                        combo.OpenComponent<ComboBoxContent<BuildSkill>>(84);
                                        combo.CloseComponent();
                                    }));
                                    item.CloseComponent();
                                }));
                                inner.CloseComponent();
                                inner.OpenComponent<GridContent>(85);
                                inner.AddAttribute(86, "ChildContent", (RenderFragment)(item =>
                                {
                                    item.OpenComponent<CustomControls.InitControl>(87);
                                    item.AddAttribute(88, "Id", 246);
                                    item.CloseComponent();
                                }));
                                inner.CloseComponent();
                            }));
                            cell.CloseComponent();
                        }));
                        cells.CloseComponent();
                    }));
                    group.CloseComponent();
                }));
                content.CloseComponent();
            }));
            // Closes the cascading value. Every Open call in the method is paired with a Close in
            // nested order, which the builder needs to keep the frame tree valid.
            builder.CloseComponent();
        }
    }
}
