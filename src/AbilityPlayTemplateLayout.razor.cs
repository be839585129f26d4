/*
 * Layout component hosting a data template: AddChild stores its element as Root, and
 * NotifyChildLoaded tells Parent this host has loaded. Name lookups always fail.
 */
using Microsoft.AspNetCore.Components;
using WpfLayout.Blazor;

namespace PgBuilder
{
    public partial class AbilityPlayTemplateLayout : LayoutComponentBase, IDataTemplateHost
    {
        [Parameter]
        public IDataTemplateParent? Parent { get; set; }
        [Parameter]
        public object? DataContext { get; set; }
        [Parameter]
        public object? HostReference { get; set; }
        [Parameter]
        public int HostIndex { get; set; } = -1;

        public System.Windows.FrameworkElement? Root { get; private set; }

        public bool FindChildByName(string name, out System.Windows.FrameworkElement? child)
        {
            // The out value is cleared so callers see null alongside the false result.
            child = null;
            return false;
        }

        public void AddChild(System.Windows.FrameworkElement child)
        {
            // Root holds one element; later calls replace it.
            Root = child;
        }

        public void NotifyChildVisibilityChanged(System.Windows.FrameworkElement child, bool force)
        {
        }

        public void NotifyChildLoaded(System.Windows.FrameworkElement child)
        {
            // The host itself is reported, so Parent sees which template finished.
            Parent?.NotifyTemplateLoaded(this);
        }
    }
}
