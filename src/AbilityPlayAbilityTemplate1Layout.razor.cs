/*
 * Blazor layout acting as a data-template host: it keeps the element handed to AddChild as Root
 * and forwards load notices to Parent. Name lookup never finds a child.
 */
using Microsoft.AspNetCore.Components;
using WpfLayout.Blazor;

namespace PgBuilder
{
    public partial class AbilityPlayAbilityTemplate1Layout : LayoutComponentBase, IDataTemplateHost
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
            child = null;
            return false;
        }

        public void AddChild(System.Windows.FrameworkElement child)
        {
            // Each call overwrites Root, so only the latest child is kept.
            Root = child;
        }

        public void NotifyChildVisibilityChanged(System.Windows.FrameworkElement child, bool force)
        {
        }

        public void NotifyChildLoaded(System.Windows.FrameworkElement child)
        {
            // Passes this host, not the child; without a Parent the notice is dropped.
            Parent?.NotifyTemplateLoaded(this);
        }
    }
}
