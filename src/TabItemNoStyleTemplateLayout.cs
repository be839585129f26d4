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
    public partial class TabItemNoStyleTemplateLayout : LayoutComponentBase, IControlTemplateHost
    {
        /// <summary>
        /// Parent is the control-template owner. NotifyChildLoaded reports to it through a
        /// null-conditional call, so an unset Parent is skipped.
        /// </summary>
        [Parameter]
        public IControlTemplateParent Parent { get; set; } = default!;

        /// <summary>
        /// DataContext is a parameter that nothing in this class reads.
        /// </summary>
        [Parameter]
        public object DataContext { get; set; } = default!;

        /// <summary>
        /// Content is accepted as a parameter, but the ContentPresenter below is given no attribute
        /// that passes it along.
        /// </summary>
        [Parameter]
        public object Content { get; set; } = default!;

        /// <summary>
        /// Root is null until AddChild assigns it; the setter is private.
        /// </summary>
        public FrameworkElement Root { get; private set; } = default!;

        /// <summary>
        /// IsEnabled is a plain auto-property. SetIsEnabled below does not touch it, so only a
        /// direct assignment changes it.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// The body is empty: the value passed is discarded and IsEnabled is left unchanged.
        /// </summary>
        public void SetIsEnabled(bool value)
        {
        }

        /// <summary>
        /// Gives back null and false for any name, so no child can be found by name.
        /// </summary>
        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;
            return false;
        }

        /// <summary>
        /// Each call replaces Root; only the last child added is kept.
        /// </summary>
        public void AddChild(FrameworkElement child)
        {
            Root = child;
        }

        /// <summary>
        /// Visibility changes from children have no effect.
        /// </summary>
        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        /// <summary>
        /// Reports this host to the parent, not the loaded child.
        /// </summary>
        public void NotifyChildLoaded(FrameworkElement child)
        {
            Parent?.NotifyTemplateLoaded(this);
        }

        /// <summary>
        /// Renders a CascadingValue of this component around Body, followed by one ContentPresenter
        /// with Id 292 and no other attributes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            {
                // Sequence numbers 0 to 2 are used by the cascading frame; its content starts at
                // 3.
                __Blazor.PgBuilder.TabItemNoStyleTemplateLayout.TypeInference.CreateCascadingValue_0(__builder, 0, 1, this, 2, (__builder2) => {
                    __builder2.AddContent(3, Body);
                    __builder2.AddMarkupContent(4, "\r\n\r\n");
                    __builder2.OpenComponent<System.Windows.Controls.ContentPresenter>(5);
                    __builder2.AddAttribute(6, "Id", 292);
                    __builder2.CloseComponent();
                });
            }
        }
    }
}
namespace __Blazor.PgBuilder.TabItemNoStyleTemplateLayout
{
    #pragma warning disable 1591

    /// <summary>
    /// Lets the compiler infer TValue from the argument instead of naming the component type.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Opens CascadingValue&lt;TValue&gt;, sets Value and ChildContent, and closes it; the open
        /// and close must stay paired.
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
