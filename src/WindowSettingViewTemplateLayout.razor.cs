/*
 * Blazor layout serving as a data-template host: it records the child from AddChild as Root and
 * relays that child's load to Parent as this host's load.
 */
using Microsoft.AspNetCore.Components;
using WpfLayout.Blazor;

namespace PgBuilder
{
    public partial class WindowSettingViewTemplateLayout : LayoutComponentBase, IDataTemplateHost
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
            // Lookup by name is not supported here and always reports no match.
            child = null;
            return false;
        }

        public void AddChild(System.Windows.FrameworkElement child)
        {
            // Overwrites any earlier Root; only the last child remains.
            Root = child;
        }

        public void NotifyChildVisibilityChanged(System.Windows.FrameworkElement child, bool force)
        {
        }

        public void NotifyChildLoaded(System.Windows.FrameworkElement child)
        {
            // Skipped silently when no Parent parameter was supplied.
            Parent?.NotifyTemplateLoaded(this);
        }
    }
}
