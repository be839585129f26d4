/*
 * Renders the page Body followed by a two-part dock panel: a top grid of two horizontal rows of
 * ability slots and, below it, an "Executed:" label beside a list box of ability plays.
 * BuildRenderTree cascades this instance, BuildContent opens the outer dock panel, and
 * BuildMainDock splits it into the slot grid from BuildSlotGrid and the play panel from
 * BuildPlayPanel. BuildSlotGrid builds both rows through AddSlotRow, and BuildPlayPanel places the
 * list from BuildPlayList to the right of the label. Children report back through AddChild, which
 * stores Root, and NotifyChildLoaded, which forwards to Parent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;
using Controls = System.Windows.Controls;
using FrameworkElement = System.Windows.FrameworkElement;
using Thickness = System.Windows.Thickness;

namespace PgBuilder;

public class WindowSimulatorTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    [Parameter]
    public IDataTemplateParent Parent { get; set; }

    [Parameter]
    public object DataContext { get; set; }

    [Parameter]
    public object HostReference { get; set; }

    [Parameter]
    public int HostIndex { get; set; } = -1;

    public FrameworkElement Root { get; private set; }

    /// <summary>
    /// Every name lookup fails: child is set to null and false is returned.
    /// </summary>
    public bool FindChildByName(string name, out FrameworkElement child)
    {
        child = null;
        return false;
    }

    public void AddChild(FrameworkElement child)
    {
        // Root holds only the last child passed in; an earlier one is replaced.
        Root = child;
    }

    public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
    {
    }

    public void NotifyChildLoaded(FrameworkElement child)
    {
        // The notice names this layout rather than the child and is lost when Parent is null.
        Parent?.NotifyTemplateLoaded(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Descendants that ask for a WindowSimulatorTemplateLayout cascading parameter receive
        // this instance.
        builder.OpenComponent<CascadingValue<WindowSimulatorTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", new RenderFragment(BuildContent));
        builder.CloseComponent();
    }

    private void BuildContent(RenderTreeBuilder builder)
    {
        builder.AddContent(3, Body);
        builder.AddMarkupContent(4, "\r\n\r\n");
        builder.OpenComponent<Controls.DockPanel>(5);
        builder.AddAttribute(6, "Id", 281);
        builder.AddAttribute(7, "ChildContent", new RenderFragment(BuildMainDock));
        builder.CloseComponent();
    }

    private void BuildMainDock(RenderTreeBuilder builder)
    {
        // The top entry holds the slot grid; the remaining entry below it is marked IsLast and
        // holds the play panel.
        builder.OpenComponent<DockPanelContent>(8);
        builder.AddAttribute(9, "Dock", "Top");
        builder.AddAttribute(10, "ChildContent", new RenderFragment(top =>
        {
            top.OpenComponent<DockPanelContainer>(11);
            top.AddAttribute(12, "ChildContent", new RenderFragment(BuildSlotGrid));
            top.CloseComponent();
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(46, "\r\n        ");

        builder.OpenComponent<DockPanelContent>(47);
        builder.AddAttribute(48, "Dock", "None");
        builder.AddAttribute(49, "ChildContent", new RenderFragment(rest =>
        {
            rest.OpenComponent<DockPanelContainer>(50);
            rest.AddAttribute(51, "IsLast", true);
            // Thickness is left, top, right, bottom, so this puts 10 units of space between the
            // slot grid and the play panel.
            rest.AddAttribute(52, "Padding", new Thickness(0d, 10d, 0d, 0d));
            rest.AddAttribute(53, "ChildContent", new RenderFragment(BuildPlayPanel));
            rest.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildSlotGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Controls.Grid>(13);
        builder.AddAttribute(14, "Id", 282);
        // The grid is centered horizontally and stretched vertically.
        builder.AddAttribute(15, "Alignment", new Alignment(HorizontalAlignment.Center, VerticalAlignment.Stretch));
        // Two row definitions with no sizes given, one for each slot row added below with row
        // indexes 0 and 1.
        builder.AddAttribute(16, "RowDefinitions", new RenderFragment(rows =>
        {
            rows.OpenComponent<RowDefinition>(17);
            rows.CloseComponent();
            rows.AddMarkupContent(18, "\r\n                    ");
            rows.OpenComponent<RowDefinition>(19);
            rows.CloseComponent();
        }));
        builder.AddAttribute(20, "Content", new RenderFragment(content =>
        {
            // AddSlotRow takes sequence numbers from its start value up to start + 11, so the
            // first call uses 21 through 32, leaving 33 for the whitespace markup and 34 through
            // 45 for the second call.
            AddSlotRow(content, 21, 0, "{Binding Path=AbilitySlot1List}", "AbilityPlayAbilityTemplate1", 283);
            content.AddMarkupContent(33, "\r\n                    ");
            AddSlotRow(content, 34, 1, "{Binding Path=AbilitySlot2List}", "AbilityPlayAbilityTemplate2", 284);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds one grid cell at the given row containing a horizontal items control bound by
    /// itemsSourceBinding, drawn with the template named by itemTemplateKey and given the element
    /// id id. Sequence numbers are offsets 0 through 11 from sequence, so callers must leave twelve
    /// numbers free per call; the caller here starts rows at 21 and 34 and uses 46 next.
    /// </summary>
    private static void AddSlotRow(RenderTreeBuilder builder, int sequence, int row, string itemsSourceBinding, string itemTemplateKey, int id)
    {
        builder.OpenComponent<GridContent>(sequence);
        builder.AddAttribute(sequence + 1, "Row", row);
        // Padding and the items control's margin below are each 5 units on the left and bottom, so
        // the two add up to 10 units on each of those sides.
        builder.AddAttribute(sequence + 2, "Padding", new Thickness(5d, 0d, 0d, 5d));
        builder.AddAttribute(sequence + 3, "ChildContent", new RenderFragment(cell =>
        {
            cell.OpenComponent<Controls.ItemsControlElement<AbilitySlot>>(sequence + 4);
            cell.AddAttribute(sequence + 5, "ItemsSourceBinding", itemsSourceBinding);
            cell.AddAttribute(sequence + 6, "ItemTemplateKey", itemTemplateKey);
            cell.AddAttribute(sequence + 7, "PanelOrientation", Orientation.Horizontal);
            cell.AddAttribute(sequence + 8, "Id", id);
            cell.AddAttribute(sequence + 9, "Margin", new Thickness(5d, 0d, 0d, 5d));
            cell.AddAttribute(sequence + 10, "ChildContent", new RenderFragment(items =>
            {
                // The inner ItemsControlContent is given no attributes of its own; the items come
                // from the binding and template set on the enclosing control.
                items.OpenComponent<ItemsControlContent<AbilitySlot>>(sequence + 11);
                items.CloseComponent();
            }));
            cell.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildPlayPanel(RenderTreeBuilder builder)
    {
        // A nested dock panel: "Executed:" is docked Left and the play list fills the entry after
        // it.
        builder.OpenComponent<Controls.DockPanel>(54);
        builder.AddAttribute(55, "Id", 285);
        builder.AddAttribute(56, "Margin", new Thickness(0d, 10d, 0d, 0d));
        builder.AddAttribute(57, "ChildContent", new RenderFragment(dock =>
        {
            dock.OpenComponent<DockPanelContent>(58);
            dock.AddAttribute(59, "Dock", "Left");
            dock.AddAttribute(60, "ChildContent", new RenderFragment(left =>
            {
                left.OpenComponent<DockPanelContainer>(61);
                left.AddAttribute(62, "ChildContent", new RenderFragment(label =>
                {
                    label.OpenComponent<Controls.TextBlock>(63);
                    label.AddAttribute(64, "TextInit", "Executed:");
                    label.AddAttribute(65, "Id", 286);
                    label.CloseComponent();
                }));
                left.CloseComponent();
            }));
            dock.CloseComponent();

            dock.AddMarkupContent(66, "\r\n                        ");

            dock.OpenComponent<DockPanelContent>(67);
            dock.AddAttribute(68, "Dock", "None");
            dock.AddAttribute(69, "ChildContent", new RenderFragment(rest =>
            {
                rest.OpenComponent<DockPanelContainer>(70);
                // IsLast marks the list's container as the final entry, the one that follows the
                // docked label.
                rest.AddAttribute(71, "IsLast", true);
                rest.AddAttribute(72, "Padding", new Thickness(5d, 0d, 0d, 5d));
                rest.AddAttribute(73, "ChildContent", new RenderFragment(BuildPlayList));
                rest.CloseComponent();
            }));
            dock.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildPlayList(RenderTreeBuilder builder)
    {
        // The list box is bound to AbilityPlayList for its items and to SelectedPlayIndex for its
        // selection, accepts dropped items, and takes its context menu from
        // AbilityPlayContextMenu.
        builder.OpenComponent<Controls.ListBoxElement<AbilityPlay>>(74);
        builder.AddAttribute(75, "ItemsSourceBinding", "{Binding Path=AbilityPlayList}");
        builder.AddAttribute(76, "SelectedIndexBinding", "{Binding Path=SelectedPlayIndex}");
        builder.AddAttribute(77, "IsDragDropTarget", true);
        builder.AddAttribute(78, "ItemTemplateKey", "AbilityPlayTemplate");
        builder.AddAttribute(79, "Id", 287);
        builder.AddAttribute(80, "ContextMenuBinding", "{Binding Path=AbilityPlayContextMenu}");
        builder.AddAttribute(81, "Margin", new Thickness(5d, 0d, 0d, 5d));
        // Only the fourth of the six Dimension values is given, as 76; the other five are left as
        // NaN.
        builder.AddAttribute(82, "Dimension", new Dimension(double.NaN, double.NaN, double.NaN, 76d, double.NaN, double.NaN));
        builder.AddAttribute(83, "ChildContent", new RenderFragment(items =>
        {
            items.OpenComponent<ListBoxContent<AbilityPlay>>(84);
            items.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
