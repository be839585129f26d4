/*
 * Blazor layout that hosts a data template for managing build files: after its Body it renders a
 * DockPanel whose right-docked section is a three-row Grid of buttons and whose IsLast container
 * holds a list box of BuildFile items. The buttons send the command keys LoadBuildFileCommand,
 * CopyBuildFileCommand and ClearBuildFileCommand; Load and Copy also carry a file dialog mode,
 * while Copy and Clear are enabled through the IsBuildReady and IsBuildStarted bindings. The list
 * box binds its items to BuildFileList and its selection to SelectedBuildFileIndex and accepts
 * drag and drop. A CascadingValue publishes this instance, AddChild stores Root and
 * NotifyChildLoaded forwards to Parent.
 */
using System.Windows;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;
using Controls = System.Windows.Controls;

namespace PgBuilder;

public class WindowSettingBuildFileTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
{
    [Parameter] public IDataTemplateParent Parent { get; set; }

    [Parameter] public object DataContext { get; set; }

    public FrameworkElement Root { get; private set; }

    [Parameter] public object HostReference { get; set; }

    [Parameter] public int HostIndex { get; set; } = -1;

    /// <summary>
    /// Any name yields false and a null child; no search is made.
    /// </summary>
    public bool FindChildByName(string name, out FrameworkElement child)
    {
        child = null;

        return false;
    }

    /// <summary>
    /// Replaces Root on every call, keeping only the latest element.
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

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers run as distinct literals from 0 to 76 across all nested fragments;
        // Blazor's diff matches elements by them, so an inserted button must get new numbers and
        // not shift or reuse existing ones.
        builder.OpenComponent<CascadingValue<WindowSettingBuildFileTemplateLayout>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(3, Body);
            content.AddMarkupContent(4, "\r\n\r\n");
            content.OpenComponent<Controls.DockPanel>(5);
            content.AddAttribute(6, "Id", 264);
            content.AddAttribute(7, "ChildContent", (RenderFragment)(dock =>
            {
                dock.OpenComponent<DockPanelContent>(8);
                // Dock is passed as the string Right here and as None for the list section below.
                dock.AddAttribute(9, "Dock", "Right");
                dock.AddAttribute(10, "ChildContent", (RenderFragment)(docked =>
                {
                    docked.OpenComponent<DockPanelContainer>(11);
                    docked.AddAttribute(12, "Padding", new Thickness(10, 12, 0, 0));
                    docked.AddAttribute(13, "ChildContent", (RenderFragment)(buttons =>
                    {
                        buttons.OpenComponent<Controls.Grid>(14);
                        buttons.AddAttribute(15, "Id", 265);
                        // The Grid's Margin repeats the container Padding of 10 left and 12 top.
                        buttons.AddAttribute(16, "Margin", new Thickness(10, 12, 0, 0));
                        // Three RowDefinitions match the Row values 0, 1 and 2 of the button
                        // cells; adding a button means adding a definition as well as a
                        // GridContent with the next Row.
                        buttons.AddAttribute(17, "RowDefinitions", (RenderFragment)(rows =>
                        {
                            rows.OpenComponent<RowDefinition>(18);
                            rows.CloseComponent();
                            rows.AddMarkupContent(19, "\r\n                    ");
                            rows.OpenComponent<RowDefinition>(20);
                            rows.CloseComponent();
                            rows.AddMarkupContent(21, "\r\n                    ");
                            rows.OpenComponent<RowDefinition>(22);
                            rows.CloseComponent();
                        }));
                        buttons.AddAttribute(23, "Content", (RenderFragment)(cells =>
                        {
                            // Row 0 sets no Padding and its button no Margin, so only the Copy and
                            // Clear rows get the 10 unit top gap.
                            cells.OpenComponent<GridContent>(24);
                            cells.AddAttribute(25, "Row", 0);
                            cells.AddAttribute(26, "ChildContent", (RenderFragment)(cell =>
                            {
                                cell.OpenComponent<Controls.Button>(27);
                                // Load is the only button with a FileDialogFilter, in the
                                // description|pattern form that limits the dialog to .txt files,
                                // and it has no enabled binding.
                                cell.AddAttribute(28, "CommandKey", "LoadBuildFileCommand");
                                cell.AddAttribute(29, "Content", "Load...");
                                cell.AddAttribute(30, "FileDialogMode", WpfLayout.FileDialogMode.Open);
                                cell.AddAttribute(31, "FileDialogFilter", "Build File (*.txt)|*.txt");
                                cell.AddAttribute(32, "Id", 266);
                                // All three buttons use the same Dimension(80, 26).
                                cell.AddAttribute(33, "Dimension", new Dimension(80, 26));
                                cell.CloseComponent();
                            }));
                            cells.CloseComponent();
                            cells.AddMarkupContent(34, "\r\n                    ");
                            cells.OpenComponent<GridContent>(35);
                            cells.AddAttribute(36, "Row", 1);
                            cells.AddAttribute(37, "Padding", new Thickness(0, 10, 0, 0));
                            cells.AddAttribute(38, "ChildContent", (RenderFragment)(cell =>
                            {
                                cell.OpenComponent<Controls.Button>(39);
                                cell.AddAttribute(40, "CommandKey", "CopyBuildFileCommand");
                                cell.AddAttribute(41, "Content", "Copy...");
                                // Copy also uses a file dialog, in Copy mode, and its enabled
                                // state follows IsBuildReady.
                                cell.AddAttribute(42, "FileDialogMode", WpfLayout.FileDialogMode.Copy);
                                cell.AddAttribute(43, "Id", 267);
                                cell.AddAttribute(44, "IsEnabledBinding", "{Binding Path=IsBuildReady}");
                                cell.AddAttribute(45, "Margin", new Thickness(0, 10, 0, 0));
                                cell.AddAttribute(46, "Dimension", new Dimension(80, 26));
                                cell.CloseComponent();
                            }));
                            cells.CloseComponent();
                            cells.AddMarkupContent(47, "\r\n                    ");
                            cells.OpenComponent<GridContent>(48);
                            cells.AddAttribute(49, "Row", 2);
                            cells.AddAttribute(50, "Padding", new Thickness(0, 10, 0, 0));
                            cells.AddAttribute(51, "ChildContent", (RenderFragment)(cell =>
                            {
                                cell.OpenComponent<Controls.Button>(52);
                                cell.AddAttribute(53, "CommandKey", "ClearBuildFileCommand");
                                cell.AddAttribute(54, "Content", "Clear");
                                cell.AddAttribute(55, "Id", 268);
                                // Clear opens no dialog; its enabled state follows IsBuildStarted
                                // instead of IsBuildReady.
                                cell.AddAttribute(56, "IsEnabledBinding", "{Binding Path=IsBuildStarted}");
                                cell.AddAttribute(57, "Margin", new Thickness(0, 10, 0, 0));
                                cell.AddAttribute(58, "Dimension", new Dimension(80, 26));
                                cell.CloseComponent();
                            }));
                            cells.CloseComponent();
                        }));
                        buttons.CloseComponent();
                    }));
                    docked.CloseComponent();
                    docked.AddMarkupContent(59, "\r\n        ");
                    docked.OpenComponent<DockPanelContent>(60);
                    docked.AddAttribute(61, "Dock", "None");
                    docked.AddAttribute(62, "ChildContent", (RenderFragment)(fill =>
                    {
                        fill.OpenComponent<DockPanelContainer>(63);
                        // The list's container is flagged IsLast and gets a 12 top Padding,
                        // repeated as the list box Margin.
                        fill.AddAttribute(64, "IsLast", true);
                        fill.AddAttribute(65, "Padding", new Thickness(0, 12, 0, 0));
                        fill.AddAttribute(66, "ChildContent", (RenderFragment)(list =>
                        {
                            list.OpenComponent<Controls.ListBoxElement<BuildFile>>(67);
                            list.AddAttribute(68, "ItemsSourceBinding", "{Binding Path=BuildFileList}");
                            list.AddAttribute(69, "SelectedIndexBinding", "{Binding Path=SelectedBuildFileIndex}");
                            list.AddAttribute(70, "IsDragDropTarget", true);
                            // Each BuildFile row is drawn through the template key
                            // BuildFileTemplate.
                            list.AddAttribute(71, "ItemTemplateKey", "BuildFileTemplate");
                            list.AddAttribute(72, "Id", 269);
                            list.AddAttribute(73, "Margin", new Thickness(0, 12, 0, 0));
                            list.AddAttribute(74, "Dimension", new Dimension(210, double.NaN, double.NaN, double.NaN, double.NaN, 96));
                            list.AddAttribute(75, "ChildContent", (RenderFragment)(items =>
                            {
                                // As with the other element types, the child content is a
                                // ListBoxContent of the same BuildFile item type.
                                items.OpenComponent<ListBoxContent<BuildFile>>(76);
                                items.CloseComponent();
                            }));
                            list.CloseComponent();
                        }));
                        fill.CloseComponent();
                    }));
                    docked.CloseComponent();
                }));
                dock.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
