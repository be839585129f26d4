/*
 * Registers itself as a root layout, keeps the WPF panel added as its child, and tells its parent
 * about itself after first render and when a child loads; that parent doubles as DataContext.
 */
using WpfLayout.Blazor;

namespace PgBuilder;

public partial class GearFilterLayout : ILayout, IFrameworkElementParent
{
    protected override void OnInitialized()
    {
        BindingTree.AddRootLayout(this);
        base.OnInitialized();
    }

    public void SetParent(ILayoutParent parent)
    {
        Parent = parent;
    }

    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);
        if (firstRender)
        {
            // Runs only on first render, so the parent is told once; skipped if SetParent was
            // never called.
            Parent?.SetAttachedLayout(this);
        }
    }

    public ILayoutParent Parent { get; private set; }
    public object DataContext => Parent;
    public System.Windows.Controls.Panel RootPanel { get; private set; }

    public bool FindChildByName(string name, out System.Windows.FrameworkElement child)
    {
        child = null;
        return false;
    }

    public void AddChild(System.Windows.FrameworkElement child)
    {
        // Each call replaces the stored panel; a non-Panel child sets RootPanel to null.
        RootPanel = child as System.Windows.Controls.Panel;
    }

    public void NotifyChildVisibilityChanged(System.Windows.FrameworkElement child, bool force)
    {
    }

    public void NotifyChildLoaded(System.Windows.FrameworkElement child)
    {
        // Every loaded child triggers one notice.
        Parent?.NotifyLayoutLoaded(this);
    }
}
