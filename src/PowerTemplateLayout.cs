// *********************************************************************************
//
// This file is auto-generated and will be overwritten. Do not modify.
//
// *********************************************************************************
#pragma warning disable CS8019
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;

using Blazored.LocalStorage;
using WpfLayout.Blazor;

using static System.Windows.Constants;
using static WpfLayout.Blazor.EventExt;
using static WpfLayout.Blazor.ValueHelper;

using System;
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
    public partial class PowerTemplateLayout : LayoutComponentBase, IDataTemplateHost
    {
        /// <summary>
        /// Parent receives NotifyTemplateLoaded from NotifyChildLoaded. If it is unset, the
        /// null-conditional call skips the notification.
        /// </summary>
        [Parameter]
        public IDataTemplateParent Parent { get; set; } = default!;

        /// <summary>
        /// DataContext is a component parameter that nothing in this class reads.
        /// </summary>
        [Parameter]
        public object DataContext { get; set; } = default!;

        /// <summary>
        /// HostReference is accepted from the host but is not read by this class.
        /// </summary>
        [Parameter]
        public object HostReference { get; set; } = default!;

        /// <summary>
        /// HostIndex defaults to -1 when no value is supplied. This class never reads it.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;

        /// <summary>
        /// Root stays null until AddChild is called, even though default! hides that from
        /// nullability checks.
        /// </summary>
        public FrameworkElement Root { get; private set; } = default!;

        /// <summary>
        /// Every call yields null and false whatever name is passed, so named lookups through this
        /// host always fail.
        /// </summary>
        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;
            return false;
        }

        /// <summary>
        /// Root is replaced on each call, so only the last child added is remembered.
        /// </summary>
        public void AddChild(FrameworkElement child)
        {
            Root = child;
        }

        /// <summary>
        /// Visibility changes from children are accepted and ignored.
        /// </summary>
        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        /// <summary>
        /// Passes this host, not the child, so the parent hears which template loaded.
        /// </summary>
        public void NotifyChildLoaded(FrameworkElement child)
        {
            Parent?.NotifyTemplateLoaded(this);
        }

        /// <summary>
        /// Same tree as PowerInItemTemplateLayout, minus the text colours and plus a Dimension on
        /// the panel: Body, then a DockPanel whose left region holds the horizontal IconList items
        /// and whose last region shows Name.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            {
                // Sequence numbers 0 to 2 belong to the cascading frame; the content lambda
                // continues from 3. Blazor diffs by these numbers, so each call site must keep its
                // own.
                __Blazor.PgBuilder.PowerTemplateLayout.TypeInference.CreateCascadingValue_0(__builder, 0, 1, this, 2, (__builder2) => {
                    // Body comes first, ahead of the panel, because it is added first.
                    __builder2.AddContent(3, Body);
                    __builder2.AddMarkupContent(4, "\r\n\r\n");
                    __builder2.OpenComponent<System.Windows.Controls.DockPanel>(5);
                    // The Ids 115, 116 and 117 here sit just below the 118 to 120 used in
                    // PowerInItemTemplateLayout.
                    __builder2.AddAttribute(6, "Id", 115);
                    // Passes 330 as the first value and NaN as the second; in WPF sizing, NaN
                    // leaves a size unset.
                    __builder2.AddAttribute(7, "Dimension", new global::WpfLayout.Blazor.Dimension(330D, Double.NaN));
                    __builder2.AddAttribute(8, "ChildContent", (RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<WpfLayout.Blazor.DockPanelContent>(9);
                        __builder3.AddAttribute(10, "Dock", "Left");
                        __builder3.AddAttribute(11, "ChildContent", (RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<WpfLayout.Blazor.DockPanelContainer>(12);
                            __builder4.AddAttribute(13, "ChildContent", (RenderFragment)((__builder5) => {
                                // ItemsControlElement is typed on object, so the IconList entries
                                // need no particular type.
                                __builder5.OpenComponent<System.Windows.Controls.ItemsControlElement<object>>(14);
                                __builder5.AddAttribute(15, "ItemsSourceBinding", "{Binding Path=IconList}");
                                // Each item is drawn with the template registered under this key,
                                // the same key PowerInItemTemplateLayout uses.
                                __builder5.AddAttribute(16, "ItemTemplateKey", "PowerIconTemplate");
                                // Horizontal orientation lines the item elements up side by side.
                                __builder5.AddAttribute(17, "PanelOrientation", global::WpfLayout.Blazor.Orientation.Horizontal);
                                __builder5.AddAttribute(18, "Id", 116);
                                __builder5.AddAttribute(19, "Alignment", new global::WpfLayout.Blazor.Alignment(global::WpfLayout.Blazor.HorizontalAlignment.Stretch, global::WpfLayout.Blazor.VerticalAlignment.Top));
                                __builder5.AddAttribute(20, "ChildContent", (RenderFragment)((__builder6) => {
                                    // An empty ItemsControlContent serves only as the slot for
                                    // generated items.
                                    __builder6.OpenComponent<WpfLayout.Blazor.ItemsControlContent<object>>(21);
                                    __builder6.CloseComponent();
                                }));
                                __builder5.CloseComponent();
                            }));
                            __builder4.CloseComponent();
                            // Literal whitespace is emitted between the two dock regions as
                            // markup, not as an element.
                            __builder4.AddMarkupContent(22, "\r\n        ");
                            __builder4.OpenComponent<WpfLayout.Blazor.DockPanelContent>(23);
                            // Unlike the first region, this one is docked "None" and its container
                            // is flagged IsLast.
                            __builder4.AddAttribute(24, "Dock", "None");
                            __builder4.AddAttribute(25, "ChildContent", (RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<WpfLayout.Blazor.DockPanelContainer>(26);
                                // Only the second container sets IsLast; the first leaves it at
                                // its default.
                                __builder5.AddAttribute(27, "IsLast", true);
                                __builder5.AddAttribute(28, "ChildContent", (RenderFragment)((__builder6) => {
                                    __builder6.OpenComponent<System.Windows.Controls.TextBlock>(29);
                                    // OneWay binding: Name changes update the text, but nothing is
                                    // written back.
                                    __builder6.AddAttribute(30, "TextBinding", "{Binding Path=Name, Mode=OneWay}");
                                    // Wrapping lets long names break across lines inside the space
                                    // left beside the icons. No colours are set here, unlike
                                    // PowerInItemTemplateLayout.
                                    __builder6.AddAttribute(31, "TextWrap", true);
                                    __builder6.AddAttribute(32, "Id", 117);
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
namespace __Blazor.PgBuilder.PowerTemplateLayout
{
    #pragma warning disable 1591

    /// <summary>
    /// Exists so that TValue can be inferred from the argument passed at the call site.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Emits a CascadingValue&lt;TValue&gt; frame with Value and ChildContent, then closes it;
        /// an unbalanced open would corrupt the frame nesting.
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
