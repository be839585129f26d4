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

using System.Collections.Concurrent;
using System.Net.Http;
using System.Net.Http.Json;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Resources;
using CustomControls;
using PgModel;

namespace PgBuilder
{
    public partial class SpecialEffectTemplateLayout : LayoutComponentBase, IDataTemplateHost
    {
        /// <summary>
        /// Parent is notified through the null-conditional call in NotifyChildLoaded. A missing
        /// Parent means no notification and no exception.
        /// </summary>
        [Parameter]
        public IDataTemplateParent Parent { get; set; } = default!;

        /// <summary>
        /// DataContext is a parameter that this class never reads.
        /// </summary>
        [Parameter]
        public object DataContext { get; set; } = default!;

        /// <summary>
        /// HostReference is taken as a parameter and left unused here.
        /// </summary>
        [Parameter]
        public object HostReference { get; set; } = default!;

        /// <summary>
        /// HostIndex starts at -1 and is not read in this class.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;

        /// <summary>
        /// Root is null until AddChild runs; only AddChild can set it.
        /// </summary>
        public FrameworkElement Root { get; private set; } = default!;

        /// <summary>
        /// Returns false with a null child for every name, so name lookups through this host never
        /// succeed.
        /// </summary>
        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;
            return false;
        }

        /// <summary>
        /// Each call replaces Root, so the last child added wins.
        /// </summary>
        public void AddChild(FrameworkElement child)
        {
            Root = child;
        }

        /// <summary>
        /// Visibility notifications are accepted and dropped.
        /// </summary>
        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        /// <summary>
        /// The parent is told that this template loaded, not which element did.
        /// </summary>
        public void NotifyChildLoaded(FrameworkElement child)
        {
            Parent?.NotifyTemplateLoaded(this);
        }

        /// <summary>
        /// Renders a CascadingValue of this component around Body and a Grid with two cells. One
        /// cell holds a TextBlock bound to the whole data context; the other holds a fixed bold
        /// "Special:" label.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            {
                // Sequence numbers 0, 1 and 2 are taken by the cascading frame, so the inner
                // content begins at 3.
                __Blazor.PgBuilder.SpecialEffectTemplateLayout.TypeInference.CreateCascadingValue_0(__builder, 0, 1, this, 2, (__builder2) => {
                    __builder2.AddContent(3, Body);
                    __builder2.AddMarkupContent(4, "\r\n\r\n");
                    // The Ids 8, 9 and 10 in this file number the grid and its two text blocks.
                    __builder2.OpenComponent<System.Windows.Controls.Grid>(5);
                    __builder2.AddAttribute(6, "Id", 8);
                    // The Grid receives its children through an attribute named "Content", whereas
                    // the DockPanel templates use "ChildContent".
                    __builder2.AddAttribute(7, "Content", (RenderFragment)((__builder3) => {
                        // Neither GridContent sets a row or column, so both children get whatever
                        // default placement GridContent applies.
                        __builder3.OpenComponent<WpfLayout.Blazor.GridContent>(8);
                        __builder3.AddAttribute(9, "ChildContent", (RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<System.Windows.Controls.TextBlock>(10);
                            // A bare {Binding} with no Path shows the data context object itself
                            // rather than one of its members.
                            __builder4.AddAttribute(11, "TextBinding", "{Binding}");
                            __builder4.AddAttribute(12, "ForegroundColor", "#FFFFFFFF");
                            // Only this text block wraps; the label below sets no TextWrap.
                            __builder4.AddAttribute(13, "TextWrap", true);
                            __builder4.AddAttribute(14, "Id", 9);
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(15, "\r\n        ");
                        __builder3.OpenComponent<WpfLayout.Blazor.GridContent>(16);
                        __builder3.AddAttribute(17, "ChildContent", (RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<System.Windows.Controls.TextBlock>(18);
                            // TextInit sets fixed text once, with no binding, so the label never
                            // changes with the data.
                            __builder4.AddAttribute(19, "TextInit", "Special:");
                            __builder4.AddAttribute(20, "FontWeight", "Bold");
                            __builder4.AddAttribute(21, "ForegroundColor", "#FFFFFFFF");
                            // Only the label sets a background colour; the bound text keeps its
                            // default.
                            __builder4.AddAttribute(22, "BackgroundColor", "#000000FF");
                            __builder4.AddAttribute(23, "Id", 10);
                            // Left and Top alignment keep the label at its natural size in the
                            // cell's corner instead of stretching it.
                            __builder4.AddAttribute(24, "Alignment", new global::WpfLayout.Blazor.Alignment(global::WpfLayout.Blazor.HorizontalAlignment.Left, global::WpfLayout.Blazor.VerticalAlignment.Top));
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
namespace __Blazor.PgBuilder.SpecialEffectTemplateLayout
{
    #pragma warning disable 1591

    internal static class TypeInference
    {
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
