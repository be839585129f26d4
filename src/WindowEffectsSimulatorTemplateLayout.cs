/*
 * Renders, as a Blazor layout, an effects panel: a padded Grid holding a DockPanel. The panel's
 * left-docked content stacks two vertical effect lists, bound to SelectedEffectList and
 * TemporaryEffectList and both drawn with "EffectTemplate", then an "Add Buff" button. The button
 * uses the command keyed "AddEffectCommand", and its enabled state follows IsEffectListNotFull. As
 * in the other template layouts, the class cascades itself and keeps the last added element as
 * Root. It never finds children by name and reports child loads to Parent.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;

namespace PgBuilder;

public class WindowEffectsSimulatorTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    [Parameter] public IDataTemplateParent Parent { get; set; }
    [Parameter] public object DataContext { get; set; }
    [Parameter] public object HostReference{ get; set; }
    /// <summary>
    /// Defaults to -1 until a value is supplied as a parameter.
    /// </summary>
    [Parameter] public int HostIndex { get; set; } = -1;
    public FrameworkElement Root { get; private set; }
    
    /// <summary>
    /// Always returns false and sets child to null, whatever name is passed.
    /// </summary>
    public bool FindChildByName(string name, out FrameworkElement child)
    {
        child = null;
        return false;
    }
    
    /// <summary>
    /// Every call overwrites Root, so only the last element added is kept.
    /// </summary>
    public void AddChild(FrameworkElement child)
    {
        Root = child;
    }
    
    /// <summary>
    /// Empty body: visibility changes of children are ignored.
    /// </summary>
    public void NotifyChildVisibilityChanged(FrameworkElement child, bool force) {  }
    
    /// <summary>
    /// Forwards a child's load to Parent as a template-loaded notice for this host, or does nothing
    /// when Parent is null.
    /// </summary>
    public void NotifyChildLoaded(FrameworkElement child) { Parent?.NotifyTemplateLoaded(this); }

    /// <summary>
    /// Each frame has its own fixed sequence number, for example 20, 32 and 44 for the three
    /// containers. The diff relies on these to tell the containers apart between renders, so keep
    /// them unique and in source order.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // This instance is cascaded to every descendant that asks for this layout type.
        builder.OpenComponent<CascadingValue<WindowEffectsSimulatorTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(layout =>
        {
            layout.AddContent(3, Body);
            layout.AddMarkupContent(4, "\r\n\r\n");
            layout.OpenComponent<Grid>(5);
            layout.AddAttribute(6, "Id", 225);
            layout.AddAttribute(7, "Content", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridContent>(8);
                // Thickness(0, 3, 0, 0) adds 3 only at the top. The DockPanel's Margin repeats it.
                grid.AddAttribute(9, "Padding", new Thickness(0, 3, 0, 0));
                grid.AddAttribute(10, "ChildContent", (RenderFragment)(cell =>
                {
                    cell.OpenComponent<DockPanel>(11);
                    // LastChildFill is passed as false here. The item effect template's DockPanel
                    // leaves it unset.
                    cell.AddAttribute(12, "LastChildFill", false);
                    cell.AddAttribute(13, "Id", 226);
                    cell.AddAttribute(14, "Alignment", new Alignment(WpfLayout.Blazor.HorizontalAlignment.Stretch, WpfLayout.Blazor.VerticalAlignment.Top));
                    cell.AddAttribute(15, "Margin", new Thickness(0, 3, 0, 0));
                    cell.AddAttribute(16, "ChildContent", (RenderFragment)(panel =>
                    {
                        panel.OpenComponent<DockPanelContent>(17);
                        // All three containers below are emitted inside this single Left-docked
                        // content, one after another.
                        panel.AddAttribute(18, "Dock", "Left");
                        panel.AddAttribute(19, "ChildContent", (RenderFragment)(dock =>
                        {
                            dock.OpenComponent<DockPanelContainer>(20);
                            dock.AddAttribute(21, "Padding", new Thickness(5, 0, 0, 0));
                            dock.AddAttribute(22, "ChildContent", (RenderFragment)(container =>
                            {
                                // Items are typed as BuildEffect here, while the icon list in the
                                // item effect template uses object.
                                container.OpenComponent<ItemsControlElement<BuildEffect>>(23);
                                // The first list shows the effects in SelectedEffectList.
                                container.AddAttribute(24, "ItemsSourceBinding", "{Binding Path=SelectedEffectList}");
                                container.AddAttribute(25, "ItemTemplateKey", "EffectTemplate");
                                container.AddAttribute(26, "PanelOrientation", WpfLayout.Blazor.Orientation.Vertical);
                                container.AddAttribute(27, "Id", 227);
                                container.AddAttribute(28, "Margin", new Thickness(5, 0, 0, 0));
                                container.AddAttribute(29, "ChildContent", (RenderFragment)(items =>
                                {
                                    items.OpenComponent<ItemsControlContent<BuildEffect>>(30);
                                    items.CloseComponent();
                                }));
                                container.CloseComponent();
                            }));
                            dock.CloseComponent();
                            dock.AddMarkupContent(31, "\r\n                    ");
                            // The second container mirrors the first: same padding, template and
                            // orientation. Only its binding, TemporaryEffectList, and its Id
                            // differ.
                            dock.OpenComponent<DockPanelContainer>(32);
                            dock.AddAttribute(33, "Padding", new Thickness(5, 0, 0, 0));
                            dock.AddAttribute(34, "ChildContent", (RenderFragment)(container =>
                            {
                                container.OpenComponent<ItemsControlElement<BuildEffect>>(35);
                                // Sharing "EffectTemplate" draws temporary effects the same way as
                                // selected ones.
                                container.AddAttribute(36, "ItemsSourceBinding", "{Binding Path=TemporaryEffectList}");
                                container.AddAttribute(37, "ItemTemplateKey", "EffectTemplate");
                                container.AddAttribute(38, "PanelOrientation", WpfLayout.Blazor.Orientation.Vertical);
                                container.AddAttribute(39, "Id", 228);
                                container.AddAttribute(40, "Margin", new Thickness(5, 0, 0, 0));
                                container.AddAttribute(41, "ChildContent", (RenderFragment)(items =>
                                {
                                    items.OpenComponent<ItemsControlContent<BuildEffect>>(42);
                                    items.CloseComponent();
                                }));
                                container.CloseComponent();
                            }));
                            dock.CloseComponent();
                            dock.AddMarkupContent(43, "\r\n                    ");
                            dock.OpenComponent<DockPanelContainer>(44);
                            // IsLast is set only on the button's container, the last of the three.
                            dock.AddAttribute(45, "IsLast", true);
                            // Thickness(10, 5, 0, 0) gives 10 on the left and 5 at the top,
                            // slightly offset from the lists above, which use 5 on the left only.
                            dock.AddAttribute(46, "Padding", new Thickness(10, 5, 0, 0));
                            dock.AddAttribute(47, "ChildContent", (RenderFragment)(container =>
                            {
                                container.OpenComponent<Button>(48);
                                // The command is named by key, not passed as an object.
                                container.AddAttribute(49, "CommandKey", "AddEffectCommand");
                                container.AddAttribute(50, "Content", "Add Buff");
                                container.AddAttribute(51, "Id", 229);
                                // The button's enabled state follows IsEffectListNotFull, so it
                                // turns off whenever that property is false.
                                container.AddAttribute(52, "IsEnabledBinding", "{Binding Path=IsEffectListNotFull}");
                                container.AddAttribute(53, "Alignment", new Alignment(WpfLayout.Blazor.HorizontalAlignment.Stretch, WpfLayout.Blazor.VerticalAlignment.Top));
                                container.AddAttribute(54, "Margin", new Thickness(10, 5, 0, 0));
                                // A fixed Dimension of 80 by 26 is given alongside the stretch
                                // alignment.
                                container.AddAttribute(55, "Dimension", new Dimension(80, 26));
                                container.CloseComponent();
                            }));
                            dock.CloseComponent();
                        }));
                        panel.CloseComponent();
                    }));
                    cell.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            layout.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
