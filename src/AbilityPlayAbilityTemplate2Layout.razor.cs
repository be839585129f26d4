/*
 * Data-template host layout: the element from AddChild becomes Root, and a child's load is
 * reported upward through Parent. Lookups by name and visibility changes do nothing.
 */
using Microsoft.AspNetCore.Components;
using WpfLayout.Blazor;

namespace PgBuilder
{
    public partial class AbilityPlayAbilityTemplate2Layout : LayoutComponentBase, IDataTemplateHost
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
            // Any name, including an empty one, yields null and false.
            child = null;
            return false;
        }

        public void AddChild(System.Windows.FrameworkElement child)
        {
            // A second call replaces the earlier Root rather than adding to it.
            Root = child;
        }

        public void NotifyChildVisibilityChanged(System.Windows.FrameworkElement child, bool force)
        {
        }

        public void NotifyChildLoaded(System.Windows.FrameworkElement child)
        {
            // With Parent unset, loading goes unreported.
            Parent?.NotifyTemplateLoaded(this);
        }
    }
}
