/*
 * Renders a top-docked DockPanel as a Blazor render tree, showing two lists of effect
 * descriptions. One list is bound to SelectedItem.ItemEffectDescriptionList and the other to
 * EnhancementEffectDescriptionList, and both use the ItemEffectTemplate resource. The second
 * list's visibility comes from HasEnhancement, passed through the convBooleanToObject converter
 * with the CollapsedVisible resource. The component cascades itself, renders Body ahead of the
 * panel, keeps the last added element as Root, and forwards child-load notifications to Parent.
 */
#pragma warning disable 1591

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Windows;
using System.Windows.Controls;
using WpfLayout.Blazor;

namespace PgBuilder
{
    /// <summary>
    /// Acts as a Blazor layout and as the host of a data template whose elements find it through
    /// the cascading value.
    /// </summary>
    public class WindowGearItemEffectsTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
    {

        /// <summary>
        /// Null is allowed; NotifyChildLoaded then reports nothing.
        /// </summary>
        [Parameter]
        public IDataTemplateParent Parent { get; set; }

        /// <summary>
        /// The DataContext associated with the control.
        /// </summary>
        [Parameter]
        public object DataContext { get; set; }

        /// <summary>
        /// Gets the root element of this host.
        /// </summary>
        public FrameworkElement Root { get; private set; }

        /// <summary>
        /// Gets or sets a reference to the host that was populating the data template.
        /// </summary>
        [Parameter]
        public object HostReference { get; set; }

        /// <summary>
        /// Gets or sets the item index if using an item control to build items.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;

        /// <summary>
        /// No element is ever found by name here; child is always null.
        /// </summary>
        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;
            return false;
        }

        public void AddChild(FrameworkElement child)
        {
            // Replaces any earlier Root, so a second call discards the first element.
            this.Root = child;
        }

        /// <summary>
        /// Left empty, so changes in child visibility have no effect on this host.
        /// </summary>
        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        public void NotifyChildLoaded(FrameworkElement child)
        {
            // Passes the host itself, so Parent is told the template is loaded rather than which
            // child loaded.
            this.Parent?.NotifyTemplateLoaded(this);
        }

        /// <summary>
        /// The literal sequence numbers 0 to 28 rise in source order so Blazor's diff can pair
        /// frames across renders, and new frames must keep that order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<WindowGearItemEffectsTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                // Layout Body is written before the DockPanel.
                content.AddContent(3, Body);

                content.OpenComponent<DockPanel>(4);
                content.AddAttribute(5, "LastChildFill", false);
                // Ids 146 to 148 distinguish the panel and its two lists.
                content.AddAttribute(6, "Id", 146);
                content.AddAttribute(7, "ChildContent", (RenderFragment)(dock =>
                {
                    dock.OpenComponent<DockPanelContent>(8);
                    // Docking at the top stacks the two containers vertically.
                    dock.AddAttribute(9, "Dock", "Top");
                    dock.AddAttribute(10, "ChildContent", (RenderFragment)(docked =>
                    {
                        docked.OpenComponent<DockPanelContainer>(11);
                        docked.AddAttribute(12, "ChildContent", (RenderFragment)(itemEffects =>
                        {
                            // The object type argument lets the list hold description entries of
                            // any type; ItemsControlContent below must use the same argument.
                            itemEffects.OpenComponent<ItemsControlElement<object>>(13);
                            // This path goes through SelectedItem, so an unset SelectedItem leaves
                            // this list with nothing to bind.
                            itemEffects.AddAttribute(14, "ItemsSourceBinding", "{Binding Path=SelectedItem.ItemEffectDescriptionList}");
                            itemEffects.AddAttribute(15, "ItemTemplateKey", "ItemEffectTemplate");
                            itemEffects.AddAttribute(16, "Id", 147);
                            itemEffects.AddAttribute(17, "ChildContent", (RenderFragment)(items =>
                            {
                                items.OpenComponent<ItemsControlContent<object>>(18);
                                items.CloseComponent();
                            }));
                            itemEffects.CloseComponent();
                        }));
                        docked.CloseComponent();

                        docked.OpenComponent<DockPanelContainer>(19);
                        // The second container is flagged as last, and LastChildFill being false
                        // keeps it from being handled as a fill child.
                        docked.AddAttribute(20, "IsLast", true);
                        docked.AddAttribute(21, "ChildContent", (RenderFragment)(enhancementEffects =>
                        {
                            enhancementEffects.OpenComponent<ItemsControlElement<object>>(22);
                            enhancementEffects.AddAttribute(23, "ItemsSourceBinding", "{Binding Path=EnhancementEffectDescriptionList}");
                            // Both lists share one item template, so entries from either list look
                            // the same.
                            enhancementEffects.AddAttribute(24, "ItemTemplateKey", "ItemEffectTemplate");
                            enhancementEffects.AddAttribute(25, "Id", 148);
                            // The converter turns HasEnhancement into a visibility value, with
                            // CollapsedVisible as its parameter.
                            enhancementEffects.AddAttribute(26, "VisibilityBinding", "{Binding Path=HasEnhancement, Converter=convBooleanToObject, ConverterParameter={StaticResource CollapsedVisible}}");
                            enhancementEffects.AddAttribute(27, "ChildContent", (RenderFragment)(items =>
                            {
                                items.OpenComponent<ItemsControlContent<object>>(28);
                                items.CloseComponent();
                            }));
                            enhancementEffects.CloseComponent();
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
}
