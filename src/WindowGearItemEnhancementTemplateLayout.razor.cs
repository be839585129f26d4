/*
 * Describes, as a Blazor render tree, a WPF expander with a six-column grid of plus and minus
 * buttons and text labels, one row set per element name. BuildRenderTree cascades the component
 * itself to everything it renders, then BuildCascadedContent, BuildGrid and the Build* helpers
 * nest the expander, grid definitions and cells through RenderFragment delegates. The interface
 * members hold the single root element handed in by a child and forward a child's load to the
 * Parent parameter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;

namespace PgBuilder
{
    public class WindowGearItemEnhancementTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
    {
        /// <summary>
        /// Holds only the most recent element passed to AddChild.
        /// </summary>
        public FrameworkElement Root { get; private set; }


        /// <summary>
        /// Name lookup is not supported here: the result is false with a null child for every name.
        /// </summary>
        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;
            return false;
        }


        /// <summary>
        /// Each call replaces the previous root instead of collecting children.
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
            // Forwards the load to the template parent; when Parent is null nothing is reported.
            Parent?.NotifyTemplateLoaded(this);
        }


        /// <summary>
        /// Placed between sibling elements so the emitted markup keeps line breaks and indentation.
        /// </summary>
        private const string Spacing = "\r\n            ";
        private static readonly string[] ElementNames = { "Cold", "Darkness", "Electricity", "Fire", "Nature", "Psychic" };
        /// <summary>
        /// Repeats the pattern of button, button, text twice, so the two stretching columns take
        /// the labels of each half.
        /// </summary>
        private static readonly string[] ColumnWidths = { "Auto", "Auto", "1*", "Auto", "Auto", "1*" };
        /// <summary>
        /// Four row definitions are declared, while BuildGridContent places cells in rows 0 to 2
        /// only.
        /// </summary>
        private const int RowCount = 4;

        private static Alignment CellAlignment => new Alignment(WpfLayout.Blazor.HorizontalAlignment.Stretch, WpfLayout.Blazor.VerticalAlignment.Center);
        private static Dimension ButtonDimension => new Dimension(20d, double.NaN);


        /// <summary>
        /// Wraps all content in a CascadingValue of this type, so descendants can receive this
        /// instance as a cascading parameter.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<WindowGearItemEnhancementTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildCascadedContent);
            builder.CloseComponent();
        }


        private void BuildCascadedContent(RenderTreeBuilder builder)
        {
            builder.AddContent(0, Body);
            builder.AddMarkupContent(1, "\r\n\r\n");
            builder.OpenComponent<Expander>(2);
            // The header and visibility come from binding strings handed through unchanged; the
            // expander carries id 149 and its grid 150.
            builder.AddAttribute(3, "HeaderBinding", "{Binding Path=ConsumedEnhancementPoints, Converter=convEnhancementPointsToText}");
            builder.AddAttribute(4, "Id", 149);
            builder.AddAttribute(5, "VisibilityBinding", "{Binding Path=HasEnhancement, Converter=convBooleanToObject, ConverterParameter={StaticResource CollapsedVisible}}");
            builder.AddAttribute(6, "ChildContent", (RenderFragment)BuildGrid);
            builder.CloseComponent();
        }


        private static void BuildGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Grid>(0);
            builder.AddAttribute(1, "Id", 150);
            builder.AddAttribute(2, "ColumnDefinitions", (RenderFragment)BuildColumnDefinitions);
            builder.AddAttribute(3, "RowDefinitions", (RenderFragment)BuildRowDefinitions);
            builder.AddAttribute(4, "Content", (RenderFragment)BuildGridContent);
            builder.CloseComponent();
        }


        private static void BuildColumnDefinitions(RenderTreeBuilder builder)
        {
            for (int i = 0; i < ColumnWidths.Length; i++)
            {
                if (i > 0)
                    builder.AddMarkupContent(0, Spacing);

                builder.OpenComponent<WpfLayout.Blazor.ColumnDefinition>(1);
                builder.AddAttribute(2, "Width", ColumnWidths[i]);
                builder.CloseComponent();
            }
        }


        private static void BuildRowDefinitions(RenderTreeBuilder builder)
        {
            for (int i = 0; i < RowCount; i++)
            {
                if (i > 0)
                    builder.AddMarkupContent(0, Spacing);

                builder.OpenComponent<WpfLayout.Blazor.RowDefinition>(1);
                builder.CloseComponent();
            }
        }


        /// <summary>
        /// Lays out the names in two blocks of three rows. For i = 4: column = (4 / 3) * 3 = 3, row
        /// = 4 % 3 = 1, id = 151 + 12 = 163, so the "+" button is 163 in column 3, "-" is 164 in
        /// column 4 and the "Nature" label is 165 in column 5. Ids run from 151 to 168 without
        /// gaps.
        /// </summary>
        private static void BuildGridContent(RenderTreeBuilder builder)
        {
            for (int i = 0; i < ElementNames.Length; i++)
            {
                int column = (i / 3) * 3;
                int row = i % 3;
                int id = 151 + (i * 3);
                // Only labels in the left block, i from 0 to 2, get a right margin of 10, which
                // separates them from the right block's buttons.
                double textRightMargin = i < 3 ? 10d : 0d;

                // The spacer goes before every item except the first, so none trails the last.
                if (i > 0)
                    builder.AddMarkupContent(0, Spacing);

                AddButtonCell(builder, column, row, "IncrementEnhancementCommand", "+", id, new Thickness(0d, 5d, 0d, 0d));
                builder.AddMarkupContent(1, Spacing);
                // The minus button sits 2 units further from its left neighbour than the plus
                // button.
                AddButtonCell(builder, column + 1, row, "DecrementEnhancementCommand", "-", id + 1, new Thickness(2d, 5d, 0d, 0d));
                builder.AddMarkupContent(2, Spacing);
                AddTextCell(builder, column + 2, row, ElementNames[i], id + 2, new Thickness(5d, 5d, textRightMargin, 0d));
            }
        }


        /// <summary>
        /// The same margin is applied both as the cell's padding and as the button's margin.
        /// </summary>
        private static void AddButtonCell(RenderTreeBuilder builder, int column, int row, string commandKey, string content, int id, Thickness margin)
        {
            builder.OpenComponent<GridContent>(0);
            builder.AddAttribute(1, "Column", column);
            builder.AddAttribute(2, "Row", row);
            builder.AddAttribute(3, "Padding", margin);
            // The lambda captures the arguments, so each cell keeps its own command, content and
            // id when the fragment runs later.
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(cellBuilder =>
            {
                cellBuilder.OpenComponent<Button>(5);
                cellBuilder.AddAttribute(6, "CommandKey", commandKey);
                cellBuilder.AddAttribute(7, "Content", content);
                cellBuilder.AddAttribute(8, "Id", id);
                cellBuilder.AddAttribute(9, "Alignment", CellAlignment);
                cellBuilder.AddAttribute(10, "Margin", margin);
                // Every button gets the same dimension: 20 as its first value and NaN as its
                // second.
                cellBuilder.AddAttribute(11, "Dimension", ButtonDimension);
                cellBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }


        private static void AddTextCell(RenderTreeBuilder builder, int column, int row, string text, int id, Thickness margin)
        {
            builder.OpenComponent<GridContent>(0);
            builder.AddAttribute(1, "Column", column);
            builder.AddAttribute(2, "Row", row);
            builder.AddAttribute(3, "Padding", margin);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(cellBuilder =>
            {
                cellBuilder.OpenComponent<TextBlock>(5);
                // The label text is passed as TextInit, not through a binding, so it stays fixed
                // at the element name.
                cellBuilder.AddAttribute(6, "TextInit", text);
                cellBuilder.AddAttribute(7, "Id", id);
                cellBuilder.AddAttribute(8, "Alignment", CellAlignment);
                cellBuilder.AddAttribute(9, "Margin", margin);
                cellBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }


        [Parameter]
        public IDataTemplateParent Parent { get; set; }
        [Parameter]
        public object? DataContext { get; set; }
        [Parameter]
        public object? HostReference { get; set; }
        /// <summary>
        /// Defaults to -1 until a host assigns an index.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;
    }
}
