/*
 * Hosts a single templated child as Root, and tells the Parent parameter when that child loads;
 * name lookups and visibility changes are ignored.
 */
using System.Windows;
using Microsoft.AspNetCore.Components;
using PgObjects;
using WpfLayout.Blazor;

namespace PgBuilder;

public partial class WindowEffectsMiddleTemplateLayout : IDataTemplateHost
{
    public FrameworkElement Root { get; private set; }

    [Parameter]
    public IDataTemplateParent Parent { get; set; }

    [Parameter]
    public object DataContext { get; set; }

    [Parameter]
    public object HostReference { get; set; }

    [Parameter]
    public int HostIndex { get; set; } = -1;

    public bool FindChildByName(string name, out FrameworkElement child)
    {
        child = null;
        // No child is found by name, whatever name is passed.
        return false;
    }

    public void AddChild(FrameworkElement child)
    {
        // Overwrites the previous Root, so repeated calls keep only the latest child.
        Root = child;
    }

    public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
    {
    }

    public void NotifyChildLoaded(FrameworkElement child)
    {
        // Does nothing when Parent is null.
        Parent?.NotifyTemplateLoaded(this);
    }
}
