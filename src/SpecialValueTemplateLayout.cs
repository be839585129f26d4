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
using System.Windows.Resources;
using CustomControls;
using PgModel;

namespace PgBuilder
{
    public partial class SpecialValueTemplateLayout : LayoutComponentBase, IDataTemplateHost
    {
        /// <summary>
        /// Parent is told when the template loads. The null-conditional call skips this when no
        /// Parent is set.
        /// </summary>
        [Parameter]
        public IDataTemplateParent Parent { get; set; } = default!;

        /// <summary>
        /// DataContext is accepted as a parameter but is not read in this class.
        /// </summary>
        [Parameter]
        public object DataContext { get; set; } = default!;

        /// <summary>
        /// HostReference is unused within this class.
        /// </summary>
        [Parameter]
        public object HostReference { get; set; } = default!;

        /// <summary>
        /// HostIndex defaults to -1 and is never read here.
        /// </summary>
        [Parameter]
        public int HostIndex { get; set; } = -1;

        /// <summary>
        /// Root is null until AddChild sets it.
        /// </summary>
        public FrameworkElement Root { get; private set; } = default!;

        /// <summary>
        /// Always reports no match, with child set to null, whatever the name.
        /// </summary>
        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;
            return false;
        }

        /// <summary>
        /// A later call replaces an earlier child in Root.
        /// </summary>
        public void AddChild(FrameworkElement child)
        {
            Root = child;
        }

        /// <summary>
        /// Visibility changes are ignored here.
        /// </summary>
        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {
        }

        /// <summary>
        /// The parent receives this host, not the child that loaded.
        /// </summary>
        public void NotifyChildLoaded(FrameworkElement child)
        {
            Parent?.NotifyTemplateLoaded(this);
        }

        /// <summary>
        /// Unlike the other data templates shown, this one renders a single HtmlTextBlock directly
        /// after Body, with no panel around it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            {
                // Sequence numbers 0 to 2 go to the cascading frame, so its content starts at 3.
                __Blazor.PgBuilder.SpecialValueTemplateLayout.TypeInference.CreateCascadingValue_0(__builder, 0, 1, this, 2, (__builder2) => {
                    __builder2.AddContent(3, Body);
                    __builder2.AddMarkupContent(4, "\r\n\r\n");
                    // The element is an HtmlTextBlock from CustomControls, not a plain TextBlock.
                    __builder2.OpenComponent<CustomControls.HtmlTextBlock>(5);
                    // SpecialValueText is passed through the convSpecialValueTextToText converter
                    // before it is shown, so the displayed string is the converter's output, not
                    // the raw value.
                    __builder2.AddAttribute(6, "TextBinding", "{Binding Path=SpecialValueText, Converter=convSpecialValueTextToText}");
                    __builder2.AddAttribute(7, "TextWrap", true);
                    // RGBA hex: yellow, red and green at full with full alpha in the last byte.
                    __builder2.AddAttribute(8, "ForegroundColor", "#FFFF00FF");
                    // Id 7 sits just below the 8 to 10 used in SpecialEffectTemplateLayout.
                    __builder2.AddAttribute(9, "Id", 7);
                    // Visibility follows IsDisplayed, mapped through convBooleanToObject, with the
                    // CollapsedVisible resource as the converter parameter. The boolean is turned
                    // into a visibility value rather than being bound directly.
                    __builder2.AddAttribute(10, "VisibilityBinding", "{Binding Path=IsDisplayed, Converter=convBooleanToObject, ConverterParameter={StaticResource CollapsedVisible}}");
                    __builder2.CloseComponent();
                });
            }
        }
    }
}
namespace __Blazor.PgBuilder.SpecialValueTemplateLayout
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
