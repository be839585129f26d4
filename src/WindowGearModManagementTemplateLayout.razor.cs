/*
 * Builds the layout of a data template as a Blazor render tree: a three-row grid whose top row
 * shows the power tier with increment and decrement buttons, and whose middle row holds two large
 * arrow buttons for adding or removing a power. The component cascades itself to its descendants,
 * then renders Body followed by the grid, with each nested piece produced by a static
 * RenderFragment method. Visibility and enabled state come from binding strings resolved against
 * the data context, and button actions are named by command keys. AddChild keeps the single root
 * element, and a loaded child is reported to the parent template container.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;
using Alignment = WpfLayout.Blazor.Alignment;
using HorizontalAlignment = WpfLayout.Blazor.HorizontalAlignment;
using Orientation = WpfLayout.Blazor.Orientation;
using RowDefinition = WpfLayout.Blazor.RowDefinition;
using Thickness = System.Windows.Thickness;
using VerticalAlignment = WpfLayout.Blazor.VerticalAlignment;
using Visibility = System.Windows.Visibility;

namespace PgBuilder
{
    public class WindowGearModManagementTemplateLayout : LayoutComponentBase, IDataTemplateHost
    {
        public FrameworkElement Root { get; private set; }

        /// <summary>
        /// Name lookup always fails with a null child, so no element in this template can be found
        /// by name through the host.
        /// </summary>
        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;

            return false;
        }

        /// <summary>
        /// Each call overwrites Root, so only the most recently added element is kept.
        /// </summary>
        public void AddChild(FrameworkElement child)
        {
            Root = child;
        }

        /// <summary>
        /// Visibility changes of child elements are ignored by this host.
        /// </summary>
        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        public void NotifyChildLoaded(FrameworkElement child)
        {
            // With no Parent set, a loaded child triggers nothing.
            Parent?.NotifyTemplateLoaded(this);
        }

        [Parameter]
        public IDataTemplateParent Parent { get; set; }

        [Parameter]
        public object DataContext { get; set; }

        [Parameter]
        public object HostReference { get; set; }

        /// <summary>
        /// Defaults to -1 when the parent does not supply an index.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Cascading this instance lets components inside ChildContent receive the host by its
            // type without an explicit parameter.
            builder.OpenComponent<CascadingValue<WindowGearModManagementTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildLayout);
            builder.CloseComponent();
        }

        private void BuildLayout(RenderTreeBuilder builder)
        {
            // Body is emitted first, so any body content comes before the generated grid.
            builder.AddContent(0, Body);
            builder.OpenComponent<Grid>(1);
            builder.AddAttribute(2, "Id", 176);
            builder.AddAttribute(3, "RowDefinitions", (RenderFragment)BuildLayoutRows);
            builder.AddAttribute(4, "Content", (RenderFragment)BuildLayoutContent);
            builder.CloseComponent();
        }

        private static void BuildLayoutRows(RenderTreeBuilder builder)
        {
            // Sequences step by two because AddRowDefinition also uses sequence + 1: 0 takes 0–1,
            // 2 takes 2–3 and 4 takes 4–5, so no two frames share a number. The Auto middle row
            // sizes to the arrow grid, and the equal star rows above and below split the remaining
            // height.
            AddRowDefinition(builder, 0, "1*");
            AddRowDefinition(builder, 2, "Auto");
            AddRowDefinition(builder, 4, "1*");
        }

        private static void AddRowDefinition(RenderTreeBuilder builder, int sequence, string height)
        {
            builder.OpenComponent<RowDefinition>(sequence);
            builder.AddAttribute(sequence + 1, "Height", height);
            builder.CloseComponent();
        }

        private static void BuildLayoutContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridContent>(0);
            // Only rows 0 and 1 receive content; the third star row stays empty and only balances
            // the space.
            builder.AddAttribute(1, "Row", 0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildTierPanel);
            builder.CloseComponent();

            // Sequence 3 continues after the 0–2 used by the first block, keeping sequence numbers
            // unique within this fragment.
            builder.OpenComponent<GridContent>(3);
            builder.AddAttribute(4, "Row", 1);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)BuildArrowGrid);
            builder.CloseComponent();
        }

        private static void BuildTierPanel(RenderTreeBuilder builder)
        {
            builder.OpenComponent<StackPanel>(0);
            builder.AddAttribute(1, "Orientation", Orientation.Horizontal);
            builder.AddAttribute(2, "Id", 177);
            // The tier panel's visibility follows IsSelectedPower through a converter given the
            // HiddenVisible resource, and it falls back to Hidden if the binding yields no value.
            // Hidden, unlike Collapsed, keeps the row's space reserved in WPF.
            builder.AddAttribute(3, "VisibilityBinding", "{Binding Path=IsSelectedPower, Converter=convBooleanToObject, ConverterParameter={StaticResource HiddenVisible}}");
            builder.AddAttribute(4, "VisibilityFallbackValue", Visibility.Hidden);
            builder.AddAttribute(5, "Alignment", new Alignment(HorizontalAlignment.Center, VerticalAlignment.Center));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)BuildTierItems);
            builder.CloseComponent();
        }

        private static void BuildTierItems(RenderTreeBuilder builder)
        {
            builder.OpenComponent<StackPanelContent>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)BuildTierLabel);
            builder.CloseComponent();

            // AddTierButton uses sequence through sequence + 2, so 2 covers 2–4 and 5 covers 5–7
            // after the label wrapper's 0–1. The plus button gets a 5-unit left gap and the minus
            // button a 2-unit gap.
            AddTierButton(builder, 2, new Thickness(5, 0, 0, 0), "IncrementTierCommand", "+", 181, "{Binding Path=IsPowerTierIncrementable}");
            AddTierButton(builder, 5, new Thickness(2, 0, 0, 0), "DecrementTierCommand", "-", 182, "{Binding Path=IsPowerTierDecrementable}");
        }

        private static void BuildTierLabel(RenderTreeBuilder builder)
        {
            builder.OpenComponent<StackPanel>(0);
            builder.AddAttribute(1, "Orientation", Orientation.Horizontal);
            builder.AddAttribute(2, "Id", 178);
            builder.AddAttribute(3, "Alignment", new Alignment(HorizontalAlignment.Center, VerticalAlignment.Bottom));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(panelBuilder =>
            {
                panelBuilder.OpenComponent<StackPanelContent>(0);
                panelBuilder.AddAttribute(1, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.OpenComponent<TextBlock>(0);
                    textBuilder.AddAttribute(1, "TextInit", "Tier:");
                    textBuilder.AddAttribute(2, "Id", 179);
                    textBuilder.CloseComponent();
                }));
                panelBuilder.CloseComponent();

                panelBuilder.OpenComponent<StackPanelContent>(2);
                // The value wrapper's 5-unit left padding adds to the TextBlock's own 5-unit
                // margin, leaving about 10 units after the "Tier:" label.
                panelBuilder.AddAttribute(3, "Padding", new Thickness(5, 0, 0, 0));
                panelBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.OpenComponent<TextBlock>(0);
                    textBuilder.AddAttribute(1, "TextBinding", "{Binding Path=SelectedPowerTier}");
                    textBuilder.AddAttribute(2, "Id", 180);
                    textBuilder.AddAttribute(3, "Margin", new Thickness(5, 0, 0, 0));
                    // A width of 16 reserves room for the tier value; the NaN height leaves the
                    // height unset.
                    textBuilder.AddAttribute(4, "Dimension", new Dimension(16, double.NaN));
                    textBuilder.CloseComponent();
                }));
                panelBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The spacing is applied as both the wrapper's Padding and the button's Margin, so the
        /// visible gap is roughly doubled; for example, a left spacing of 5 gives about 10.
        /// </summary>
        private static void AddTierButton(RenderTreeBuilder builder, int sequence, Thickness spacing, string commandKey, string content, int id, string isEnabledBinding)
        {
            builder.OpenComponent<StackPanelContent>(sequence);
            builder.AddAttribute(sequence + 1, "Padding", spacing);
            builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.OpenComponent<Button>(0);
                buttonBuilder.AddAttribute(1, "CommandKey", commandKey);
                buttonBuilder.AddAttribute(2, "Content", content);
                buttonBuilder.AddAttribute(3, "Id", id);
                // Each button is enabled only while its bound property on the data context is
                // true, e.g. the plus button follows IsPowerTierIncrementable.
                buttonBuilder.AddAttribute(4, "IsEnabledBinding", isEnabledBinding);
                buttonBuilder.AddAttribute(5, "Alignment", new Alignment(HorizontalAlignment.Center, VerticalAlignment.Center));
                buttonBuilder.AddAttribute(6, "Margin", spacing);
                buttonBuilder.AddAttribute(7, "Dimension", new Dimension(20, double.NaN));
                buttonBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private static void BuildArrowGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Grid>(0);
            builder.AddAttribute(1, "Id", 183);
            // Two row definitions with no Height give one row to each arrow button.
            builder.AddAttribute(2, "RowDefinitions", (RenderFragment)(rowBuilder =>
            {
                rowBuilder.OpenComponent<RowDefinition>(0);
                rowBuilder.CloseComponent();
                rowBuilder.OpenComponent<RowDefinition>(1);
                rowBuilder.CloseComponent();
            }));
            builder.AddAttribute(3, "Content", (RenderFragment)(contentBuilder =>
            {
                // AddArrowButton uses sequence through sequence + 3, so 0 takes 0–3 and 4 takes
                // 4–7. Add sits in row 0 with a bottom gap and is enabled by IsAvailablePower;
                // Remove sits in row 1 with a top gap and is enabled by IsSelectedPower, the same
                // property that shows the tier panel.
                AddArrowButton(contentBuilder, 0, 0, new Thickness(0, 0, 0, 5), "AddPowerCommand", "imgLeftArrow", "imgLeftArrowDisabled", 184, "{Binding Path=IsAvailablePower}");
                AddArrowButton(contentBuilder, 4, 1, new Thickness(0, 5, 0, 0), "RemovePowerCommand", "imgRightArrow", "imgRightArrowDisabled", 185, "{Binding Path=IsSelectedPower}");
            }));
            builder.CloseComponent();
        }

        private static void AddArrowButton(RenderTreeBuilder builder, int sequence, int row, Thickness spacing, string commandKey, string imageKey, string disabledImageKey, int id, string isEnabledBinding)
        {
            builder.OpenComponent<GridContent>(sequence);
            builder.AddAttribute(sequence + 1, "Row", row);
            // As with the tier buttons, the spacing is used as both padding and margin, so 5 on
            // each side of the row boundary puts about 20 units between the arrows.
            builder.AddAttribute(sequence + 2, "Padding", spacing);
            builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.OpenComponent<Button>(0);
                buttonBuilder.AddAttribute(1, "CommandKey", commandKey);
                // Separate image keys let the button show a different picture while its binding
                // keeps it disabled.
                buttonBuilder.AddAttribute(2, "ImageKey", imageKey);
                buttonBuilder.AddAttribute(3, "DisabledImageKey", disabledImageKey);
                buttonBuilder.AddAttribute(4, "Id", id);
                buttonBuilder.AddAttribute(5, "IsEnabledBinding", isEnabledBinding);
                buttonBuilder.AddAttribute(6, "Margin", spacing);
                buttonBuilder.AddAttribute(7, "Dimension", new Dimension(72, 72));
                buttonBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
