// *********************************************************************************
//
// This file is auto-generated and will be overwritten. Do not modify.
//
// *********************************************************************************
#pragma warning disable CS8019
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;

using Blazored.LocalStorage;
using WpfLayout.Blazor;

using static System.Windows.Constants;
using static WpfLayout.Blazor.EventExt;
using static WpfLayout.Blazor.ValueHelper;

using System.IO;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Net.Http.Json;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Resources;
using CustomControls;
using PgModel;

namespace PgBuilder
{
    public partial class PowerInItemTemplateLayout : LayoutComponentBase, IDataTemplateHost
    {
        /// <summary>
        /// Parent is the owner this template reports back to. The null-conditional call in
        /// NotifyChildLoaded means a template with no Parent set just skips the notification
        /// instead of throwing.
        /// </summary>
        [Parameter]
        public IDataTemplateParent Parent { get; set; } = default!;

        /// <summary>
        /// DataContext is received as a component parameter. Nothing in this class reads it
        /// directly.
        /// </summary>
        [Parameter]
        public object DataContext { get; set; } = default!;

        /// <summary>
        /// HostReference is accepted as a parameter but is not read anywhere in this class.
        /// </summary>
        [Parameter]
        public object HostReference { get; set; } = default!;

        /// <summary>
        /// HostIndex stays -1 when the host supplies no value. Nothing in this class reads it.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;

        /// <summary>
        /// Root is null until AddChild runs, despite the default! initializer. The private setter
        /// means AddChild is the only way it changes.
        /// </summary>
        public FrameworkElement Root { get; private set; } = default!;

        /// <summary>
        /// The name is never examined: child is set to null and false is returned for every input,
        /// so a lookup through this host never finds an element.
        /// </summary>
        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;
            return false;
        }

        /// <summary>
        /// Each call overwrites Root, so if several children are added only the last one is kept.
        /// </summary>
        public void AddChild(FrameworkElement child)
        {
            Root = child;
        }

        /// <summary>
        /// Visibility changes of children are ignored; there is no layout to recompute here.
        /// </summary>
        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        /// <summary>
        /// The parent is handed this host, not the loaded child, so it learns which template
        /// finished loading rather than which element.
        /// </summary>
        public void NotifyChildLoaded(FrameworkElement child)
        {
            Parent?.NotifyTemplateLoaded(this);
        }

        /// <summary>
        /// The tree is a CascadingValue carrying this component, holding Body and then a DockPanel.
        /// The panel has a left region with a horizontal ItemsControl over IconList, and a last
        /// region with a TextBlock bound to Name.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            {
                // Sequence numbers 0, 1 and 2 are used by the cascading frame, its Value and its
                // ChildContent, so the inner fragment starts at 3. Passing this lets TValue be
                // inferred as PowerInItemTemplateLayout.
                __Blazor.PgBuilder.PowerInItemTemplateLayout.TypeInference.CreateCascadingValue_0(__builder, 0, 1, this, 2, (__builder2) => {
                    // Body is the layout's page content from LayoutComponentBase. It is emitted
                    // before the panel, so it comes first in the output.
                    __builder2.AddContent(3, Body);
                    __builder2.AddMarkupContent(4, "\r\n\r\n");
                    __builder2.OpenComponent<System.Windows.Controls.DockPanel>(5);
                    // The Ids 118, 119 and 120 in this file follow on from 115 to 117 used in
                    // PowerTemplateLayout, so each element gets its own number across these two
                    // templates.
                    __builder2.AddAttribute(6, "Id", 118);
                    __builder2.AddAttribute(7, "ChildContent", (RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<WpfLayout.Blazor.DockPanelContent>(8);
                        __builder3.AddAttribute(9, "Dock", "Left");
                        __builder3.AddAttribute(10, "ChildContent", (RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<WpfLayout.Blazor.DockPanelContainer>(11);
                            __builder4.AddAttribute(12, "ChildContent", (RenderFragment)((__builder5) => {
                                // The item type is object, so the bound list may hold elements of
                                // any type.
                                __builder5.OpenComponent<System.Windows.Controls.ItemsControlElement<object>>(13);
                                __builder5.AddAttribute(14, "ItemsSourceBinding", "{Binding Path=IconList}");
                                // ItemTemplateKey names the template applied to each item, by its
                                // resource key rather than by a type.
                                __builder5.AddAttribute(15, "ItemTemplateKey", "PowerIconTemplate");
                                __builder5.AddAttribute(16, "PanelOrientation", global::WpfLayout.Blazor.Orientation.Horizontal);
                                __builder5.AddAttribute(17, "Id", 119);
                                __builder5.AddAttribute(18, "Alignment", new global::WpfLayout.Blazor.Alignment(global::WpfLayout.Blazor.HorizontalAlignment.Stretch, global::WpfLayout.Blazor.VerticalAlignment.Top));
                                __builder5.AddAttribute(19, "ChildContent", (RenderFragment)((__builder6) => {
                                    // ItemsControlContent is opened with no attributes and closed
                                    // at once; it is only a slot for the generated items.
                                    __builder6.OpenComponent<WpfLayout.Blazor.ItemsControlContent<object>>(20);
                                    __builder6.CloseComponent();
                                }));
                                __builder5.CloseComponent();
                            }));
                            __builder4.CloseComponent();
                            // The whitespace between the two DockPanelContent siblings is emitted
                            // as literal markup; it is not an element.
                            __builder4.AddMarkupContent(21, "\r\n        ");
                            __builder4.OpenComponent<WpfLayout.Blazor.DockPanelContent>(22);
                            // Dock is "None" here, unlike "Left" on the first region, and its
                            // container is the one marked IsLast.
                            __builder4.AddAttribute(23, "Dock", "None");
                            __builder4.AddAttribute(24, "ChildContent", (RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<WpfLayout.Blazor.DockPanelContainer>(25);
                                // IsLast is set only on this second container; the left container
                                // leaves it at its default.
                                __builder5.AddAttribute(26, "IsLast", true);
                                __builder5.AddAttribute(27, "ChildContent", (RenderFragment)((__builder6) => {
                                    __builder6.OpenComponent<System.Windows.Controls.TextBlock>(28);
                                    // Mode=OneWay makes changes flow from Name to the text only;
                                    // edits never write back.
                                    __builder6.AddAttribute(29, "TextBinding", "{Binding Path=Name, Mode=OneWay}");
                                    // Only this variant fixes the text colours, as 8-digit hex
                                    // strings. PowerTemplateLayout sets neither colour and instead
                                    // fixes a Dimension on its panel.
                                    __builder6.AddAttribute(30, "ForegroundColor", "#90EE90FF");
                                    __builder6.AddAttribute(31, "BackgroundColor", "#000000FF");
                                    // TextWrap lets a long name wrap inside the remaining panel
                                    // width instead of being cut off.
                                    __builder6.AddAttribute(32, "TextWrap", true);
                                    __builder6.AddAttribute(33, "Id", 120);
                                    __builder6.CloseComponent();
                                }));
                                __builder5.CloseComponent();
                            }));
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                });
            }
        }
    }
}
namespace __Blazor.PgBuilder.PowerInItemTemplateLayout
{
    #pragma warning disable 1591

    /// <summary>
    /// Wrapping the CascadingValue in a generic method lets the compiler infer TValue from the
    /// argument instead of spelling out the component type.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Opens CascadingValue&lt;TValue&gt;, sets Value and ChildContent at the given sequence
        /// numbers, and then closes it. Open and close must pair, or the builder's frame nesting
        /// breaks.
        /// </summary>
        public static void CreateCascadingValue_0<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int __seq, int __seq0, TValue __arg0, int __seq1, global::Microsoft.AspNetCore.Components.RenderFragment __arg1)
        {
            __builder.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<TValue>>(__seq);
            __builder.AddAttribute(__seq0, "Value", __arg0);
            __builder.AddAttribute(__seq1, "ChildContent", __arg1);
            __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
