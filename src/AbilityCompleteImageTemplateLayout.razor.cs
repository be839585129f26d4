/*
 * Builds a Blazor render tree that lays out an ability's details: a 350-unit-wide dock panel
 * holding a header with icon and name, a wrapped description, and a vertical stack of labelled
 * value rows, list controls, flag sentences and a basic-attack block. Every displayed value comes
 * from a binding string, a path on the data context written in markup-like syntax, which the
 * layout components resolve at run time. BuildRenderTree cascades the component to its descendants
 * and hands BuildLayout to the outer dock panel. BuildLayout then calls a chain of static helpers,
 * each of which opens one component, adds its attributes and closes it. Element Ids are fixed
 * integers that run in order through the tree.
 */
using CustomControls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;
using System.Windows;
using System.Windows.Controls;
using ColumnDefinition = WpfLayout.Blazor.ColumnDefinition;
using Orientation = WpfLayout.Blazor.Orientation;
using RowDefinition = WpfLayout.Blazor.RowDefinition;
using TextAlignment = WpfLayout.Blazor.TextAlignment;

namespace PgBuilder
{
    /// <summary>
    /// Serves as the host for one data template. It keeps the element handed to AddChild as Root,
    /// and it reports loading upward to Parent.
    /// </summary>
    public class AbilityCompleteImageTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
    {
        /// <summary>
        /// Default foreground for every text block that has no foreground binding, and for the
        /// basic-attack HTML text.
        /// </summary>
        private const string White = "#FFFFFFFF";

        /// <summary>
        /// Left spacing between a label and the pieces after it. The property builds a new
        /// Thickness on every read.
        /// </summary>
        private static Thickness LeftGap => new Thickness(5, 0, 0, 0);

        [Parameter]
        public IDataTemplateParent Parent { get; set; }

        [Parameter]
        public object DataContext { get; set; }

        [Parameter]
        public object HostReference { get; set; }

        [Parameter]
        public int HostIndex { get; set; } = -1;

        /// <summary>
        /// Stays null until AddChild runs. After that it holds whichever element was passed last.
        /// </summary>
        public FrameworkElement Root { get; private set; }

        /// <summary>
        /// Reports no match for any name: child is set to null and the method returns false.
        /// </summary>
        public bool FindChildByName(string name, out FrameworkElement child)
        {
            child = null;
            return false;
        }

        /// <summary>
        /// Replaces Root on each call rather than collecting children, so a second call discards
        /// the first element.
        /// </summary>
        public void AddChild(FrameworkElement child)
        {
            this.Root = child;
        }

        public void NotifyChildVisibilityChanged(FrameworkElement child, bool force)
        {

        }

        /// <summary>
        /// Passes this host, not the child, to Parent, so the parent learns the whole template is
        /// loaded. When Parent is null the call does nothing.
        /// </summary>
        public void NotifyChildLoaded(FrameworkElement child)
        {
            Parent?.NotifyTemplateLoaded (this);
        }

        /// <summary>
        /// The CascadingValue makes this instance available to descendant components as a cascading
        /// parameter. Body is rendered inside the cascade ahead of the dock panel, so it receives
        /// the value as well.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<AbilityCompleteImageTemplateLayout>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(cascade =>
            {
                cascade.AddContent(0, Body);
                cascade.OpenComponent<DockPanel>(1);
                cascade.AddAttribute(2, "BackgroundColor", "#000000FF");
                cascade.AddAttribute(3, "LastChildFill", false);
                cascade.AddAttribute(4, "Id", 15);
                // The whole panel's visibility follows the IsEmpty flag through the boolean
                // converter with the VisibleHidden parameter. The panel is Hidden when the binding
                // cannot supply a value.
                cascade.AddAttribute(5, "VisibilityBinding", BooleanBinding("IsEmpty", "VisibleHidden"));
                cascade.AddAttribute(6, "VisibilityFallbackValue", Visibility.Hidden);
                cascade.AddAttribute(7, "Dimension", new Dimension(350, double.NaN, double.NaN, 350, double.NaN, double.NaN));
                cascade.AddAttribute(8, "ChildContent", (RenderFragment)BuildLayout);
                cascade.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Puts a single top-docked region in the outer panel. Inside it are three containers: the
        /// header, the description text (Id 19) and the details stack (Id 20). Only the last
        /// container is flagged IsLast.
        /// </summary>
        private static void BuildLayout(RenderTreeBuilder dock)
        {
            AddDockContent(dock, "Top", top =>
            {
                AddDockContainer(top, new Thickness(5, 5, 5, 0), false, BuildHeader);
                AddDockContainer(top, new Thickness(5, 5, 5, 0), false, content =>
                    AddTextBlock(content, 19, textBinding: "{Binding Path=AbilityDescription}", textWrap: true, margin: new Thickness(5, 5, 5, 0)));
                AddDockContainer(top, new Thickness(5, 5, 5, 0), true, content =>
                {
                    content.OpenComponent<StackPanel>(0);
                    content.AddAttribute(1, "Id", 20);
                    content.AddAttribute(2, "Margin", new Thickness(5, 5, 5, 0));
                    content.AddAttribute(3, "ChildContent", (RenderFragment)BuildDetails);
                    content.CloseComponent();
                });
            });
        }

        /// <summary>
        /// Builds the header dock panel (Id 16). A 64x64 icon bound to IconId is docked left, and
        /// the bold, wrapping ability name (Id 18) sits in a second region that is marked as the
        /// last container.
        /// </summary>
        private static void BuildHeader(RenderTreeBuilder container)
        {
            container.OpenComponent<DockPanel>(0);
            container.AddAttribute(1, "Id", 16);
            container.AddAttribute(2, "Margin", new Thickness(5, 5, 5, 0));
            container.AddAttribute(3, "ChildContent", (RenderFragment)(header => AddDockContent(header, "Left", left =>
            {
                AddDockContainer(left, new Thickness(0, 0, 5, 0), false, icon =>
                {
                    icon.OpenComponent<Image>(0);
                    // The icon source is computed from IconId by the convIdToImageSource
                    // converter, not taken as a literal path.
                    icon.AddAttribute(1, "SourceBinding", "{Binding Path=IconId, Converter=convIdToImageSource}");
                    icon.AddAttribute(2, "Id", 17);
                    icon.AddAttribute(3, "Margin", new Thickness(0, 0, 5, 0));
                    icon.AddAttribute(4, "Dimension", new Dimension(64, 64));
                    icon.CloseComponent();
                });
                // The "None" dock value together with IsLast lets the name region hold whatever
                // space the icon leaves.
                AddDockContent(left, "None", rest => AddDockContainer(rest, new Thickness(2, 0, 0, 0), true, title =>
                {
                    title.OpenComponent<TextBlock>(0);
                    title.AddAttribute(1, "TextBinding", "{Binding Path=AbilityName}");
                    title.AddAttribute(2, "FontWeight", "Bold");
                    title.AddAttribute(3, "FontSize", 24);
                    title.AddAttribute(4, "ForegroundColor", "#FFFF00FF");
                    title.AddAttribute(5, "TextWrap", true);
                    title.AddAttribute(6, "Id", 18);
                    title.AddAttribute(7, "Margin", new Thickness(2, 0, 0, 0));
                    title.CloseComponent();
                }));
            })));
            container.CloseComponent();
        }

        /// <summary>
        /// Stacks the detail rows in a fixed order. Each AddRow call makes a horizontal panel with
        /// the given Id. Rows given a path are bound through BooleanBinding's default parameter,
        /// while rows given null always render. The Ids written here must not clash with those
        /// generated by AddDamageRow and AddBasicAttackGridRow.
        /// </summary>
        private static void BuildDetails(RenderTreeBuilder details)
        {
            AddRow(details, 21, null, row =>
            {
                AddLabel(row, 22, "Min Level:");
                AddValue(row, 23, "AbilityMinLevel");
            });
            // Value rows pair a text path with a boolean path such as PowerCost.IsModified. The
            // converter parameter (GreenRedWhite or RedGreenWhite) is chosen per row, so the
            // colour mapping differs between stats.
            AddRow(details, 24, "PowerCost.HasValue", row =>
            {
                AddLabel(row, 25, "Power Cost:");
                AddValue(row, 26, "PowerCost.AsString", BooleanBinding("PowerCost.IsModified", "GreenRedWhite"));
            });
            AddRow(details, 27, null, row =>
            {
                AddLabel(row, 28, "Reuse Time:");
                AddValue(row, 29, "ResetTime.AsString", BooleanBinding("ResetTime.IsModified", "GreenRedWhite"));
                AddUnit(row, 30, "seconds");
            });
            AddRow(details, 31, "DelayLoopTime.HasValue", row =>
            {
                // Both labels are bound to IsDelayLoopOnlyUsedInCombat with the converter
                // parameters in swapped order, so the converter can show a different label text
                // for each value of the flag.
                AddLabel(row, 32, "Channeling Time:", BooleanBinding("IsDelayLoopOnlyUsedInCombat", "VisibleCollapsed"));
                AddLabel(row, 33, "In-Combat Channeling Time:", BooleanBinding("IsDelayLoopOnlyUsedInCombat"));
                AddValue(row, 34, "DelayLoopTime.AsString", BooleanBinding("DelayLoopTime.IsModified", "GreenRedWhite"));
                AddUnit(row, 35, "seconds");
            });
            AddRow(details, 36, "Range.HasValue", row =>
            {
                AddLabel(row, 37, "Range:");
                AddValue(row, 38, "Range.AsString", BooleanBinding("Range.IsModified", "RedGreenWhite"));
            });
            // The AoE row reuses the "Range:" label. Its value is a nested horizontal panel (Id
            // 41) made of fixed text, the bound AoE value and a "meters" unit (Ids 42 to 44).
            AddRow(details, 39, "AoE.HasValue", row =>
            {
                AddLabel(row, 40, "Range:");
                AddStackContent(row, LeftGap, item => AddHorizontalPanel(item, 41, null, LeftGap, area =>
                {
                    AddStackContent(area, new Thickness(0, 0, 5, 0), content =>
                        AddTextBlock(content, 42, textInit: "All targets within", margin: new Thickness(0, 0, 5, 0)));
                    AddStackContent(area, null, content =>
                        AddTextBlock(content, 43, textBinding: "{Binding Path=AoE.AsString}", foregroundBinding: BooleanBinding("AoE.IsModified", "RedGreenWhite")));
                    AddUnit(area, 44, "meters");
                }));
            });
            // Each damage row uses four consecutive Ids: the row, label, value and damage type.
            // Starting at 45 this gives 45 to 48, starting at 49 gives 49 to 52, and starting at
            // 53 gives 53 to 56, which is why the next row begins at 57.
            AddDamageRow(details, 45, "HasAbilityNormalDamage", "Damage:");
            AddDamageRow(details, 49, "HasAbilityHealthDamage", "Damage Health:");
            AddDamageRow(details, 53, "HasAbilityArmorDamage", "Damage Armor:");
            AddRow(details, 57, "HasAbilityDamageVulnerable", row =>
            {
                AddLabel(row, 58, "Extra Dmg To Vulnerable Targets:");
                AddValue(row, 59, "AbilityDamageVulnerable");
                AddDamageType(row, 60);
            });
            AddRow(details, 61, "ExtraTaunt.HasValue", row =>
            {
                AddLabel(row, 62, "Extra Taunt:");
                AddValue(row, 63, "ExtraTaunt.AsString", BooleanBinding("ExtraTaunt.IsModified", "GreenRedWhite"));
            });
            AddRow(details, 64, "TauntFromDamage.HasValue", row =>
            {
                AddLabel(row, 65, "Taunt From Damage:");
                AddValue(row, 66, "TauntFromDamage.AsStringPercent", BooleanBinding("TauntFromDamage.IsModified", "RedGreenWhite"));
            });
            AddRow(details, 67, "RageBoost.HasValue", row =>
            {
                AddLabel(row, 68, "Reduces Rage:");
                AddValue(row, 69, "RageBoost.AsString", BooleanBinding("RageBoost.IsModified", "RedGreenWhite"));
            });
            AddRow(details, 70, "RageMultiplier.HasValue", row =>
            {
                AddLabel(row, 71, "Enrages Target:");
                AddValue(row, 72, "RageMultiplier.AsStringPercent", BooleanBinding("RageMultiplier.IsModified", "GreenRedWhite"));
            });
            AddRow(details, 73, "Accuracy.HasValue", row =>
            {
                AddLabel(row, 74, "Accuracy:");
                AddValue(row, 75, "Accuracy.AsString", BooleanBinding("Accuracy.IsModified", "RedGreenWhite"));
            });
            AddRow(details, 76, "IsConsumingAmmo", row =>
            {
                AddLabel(row, 77, "Consumes:");
                AddValue(row, 78, "AmmoName");
            });
            // These two lists take their items from SpecialValueList and SpecialEffectList, and
            // each renders them through a single named item template.
            AddStackContent(details, null, item => AddItemsControl(item, 79, "SpecialValueList", "ItemTemplateKey", "SpecialValueTemplate", null));
            AddStackContent(details, null, item => AddItemsControl(item, 80, "SpecialEffectList", "ItemTemplateKey", "SpecialEffectTemplate", null));
            // Flag sentences use Ids 81 to 88. Each one is bold fixed text shown according to its
            // own boolean property.
            AddFlagText(details, 81, "This is a Nice Attack.", "IsNiceAttack");
            AddFlagText(details, 82, "This is a Core Attack.", "IsCoreAttack");
            AddFlagText(details, 83, "This is an Epic Attack.", "IsEpicAttack");
            AddFlagText(details, 84, "This is a Signature Debuff ability.", "IsSignatureDebuff");
            AddFlagText(details, 85, "This is a Signature Support ability.", "IsSignatureSupport");
            AddFlagText(details, 86, "This is a Major Healing ability.", "IsMajorHeal");
            AddFlagText(details, 87, "This is a Minor Healing ability.", "IsMinorHeal");
            AddFlagText(details, 88, "This is a Survival-Utility ability.", "IsSurvivalUtility");
            // The basic-attack block takes Ids 89 to 104, so the next flag text continues at 105.
            AddStackContent(details, null, BuildBasicAttack);
            AddFlagText(details, 105, "Other Effects:", "HasOtherEffects");
            // Unlike the earlier lists, this one passes a template selector key, so the item
            // template can be chosen per item rather than shared by all items.
            AddStackContent(details, new Thickness(0, 0, 0, 5), item =>
                AddItemsControl(item, 106, "OtherEffectList", "ItemTemplateSelectorKey", "selOtherEffectTemplate", new Thickness(0, 0, 0, 5)));
        }

        /// <summary>
        /// Builds a stack panel (Id 89) shown according to IsBasicAttack. It holds a bold label,
        /// then a dock panel with a fixed 64x64 image on the left and the refresh details in the
        /// region filling the rest.
        /// </summary>
        private static void BuildBasicAttack(RenderTreeBuilder item)
        {
            item.OpenComponent<StackPanel>(0);
            item.AddAttribute(1, "Id", 89);
            item.AddAttribute(2, "VisibilityBinding", BooleanBinding("IsBasicAttack"));
            item.AddAttribute(3, "ChildContent", (RenderFragment)(panel =>
            {
                AddLabel(panel, 90, "This is a Basic Attack.");
                AddStackContent(panel, null, content =>
                {
                    content.OpenComponent<DockPanel>(0);
                    content.AddAttribute(1, "Id", 91);
                    content.AddAttribute(2, "ChildContent", (RenderFragment)(dock => AddDockContent(dock, "Left", left =>
                    {
                        AddDockContainer(left, null, false, icon =>
                        {
                            icon.OpenComponent<Image>(0);
                            // SourceInit sets a fixed source key instead of a binding, so this
                            // image does not change with the data context.
                            icon.AddAttribute(1, "SourceInit", "imgBasicAttack");
                            icon.AddAttribute(2, "Id", 92);
                            icon.AddAttribute(3, "Dimension", new Dimension(64, 64));
                            icon.CloseComponent();
                        });
                        AddDockContent(left, "None", rest => AddDockContainer(rest, new Thickness(10, 0, 0, 0), true, restores =>
                        {
                            restores.OpenComponent<StackPanel>(0);
                            restores.AddAttribute(1, "Id", 93);
                            restores.AddAttribute(2, "Margin", new Thickness(10, 0, 0, 0));
                            restores.AddAttribute(3, "ChildContent", (RenderFragment)BuildBasicAttackDetails);
                            restores.CloseComponent();
                        }));
                    })));
                    content.CloseComponent();
                });
            }));
            item.CloseComponent();
        }

        /// <summary>
        /// Renders the refresh modifier as HTML text, converted by convBasicAttackToText, and
        /// places the per-stat grid below it.
        /// </summary>
        private static void BuildBasicAttackDetails(RenderTreeBuilder stack)
        {
            AddStackContent(stack, null, text =>
            {
                text.OpenComponent<HtmlTextBlock>(0);
                text.AddAttribute(1, "TextBinding", "{Binding Path=BasicAttackRefreshModifier, Converter=convBasicAttackToText}");
                text.AddAttribute(2, "TextWrap", true);
                text.AddAttribute(3, "ForegroundColor", White);
                text.AddAttribute(4, "Id", 94);
                text.CloseComponent();
            });
            AddStackContent(stack, null, BuildBasicAttackGrid);
        }

        /// <summary>
        /// Builds a grid of two Auto columns and one star column, with three default rows. One
        /// AddBasicAttackGridRow call fills each row with a bullet, a right-aligned value and the
        /// stat name.
        /// </summary>
        private static void BuildBasicAttackGrid(RenderTreeBuilder cell)
        {
            cell.OpenComponent<Grid>(0);
            cell.AddAttribute(1, "Id", 95);
            cell.AddAttribute(2, "ColumnDefinitions", (RenderFragment)(columns =>
            {
                // Every loop pass reuses sequence numbers 0 and 1, because Blazor sequence numbers
                // identify a location in the code, not an instance.
                foreach (string width in new[] { "Auto", "Auto", "1*" })
                {
                    columns.OpenComponent<ColumnDefinition>(0);
                    columns.AddAttribute(1, "Width", width);
                    columns.CloseComponent();
                }
            }));
            cell.AddAttribute(3, "RowDefinitions", (RenderFragment)(rows =>
            {
                // The three rows match the three AddBasicAttackGridRow calls below, which use row
                // indexes 0 to 2.
                for (int i = 0; i < 3; i++)
                {
                    rows.OpenComponent<RowDefinition>(0);
                    rows.CloseComponent();
                }
            }));
            cell.AddAttribute(4, "Content", (RenderFragment)(content =>
            {
                // Each grid row uses three consecutive Ids: 96 to 98 for Health, 99 to 101 for
                // Armor and 102 to 104 for Power.
                AddBasicAttackGridRow(content, 0, "Health", 96);
                AddBasicAttackGridRow(content, 1, "Armor", 99);
                AddBasicAttackGridRow(content, 2, "Power", 102);
            }));
            cell.CloseComponent();
        }

        /// <summary>
        /// Builds both binding paths from name. For "Armor", visibility comes from
        /// HasBasicAttackArmor, the value from BasicAttackArmor, and the third cell shows "Armor"
        /// itself. All three cells share one visibility binding, so the row appears or vanishes as
        /// a unit.
        /// </summary>
        private static void AddBasicAttackGridRow(RenderTreeBuilder builder, int row, string name, int firstId)
        {
            string visibility = BooleanBinding("HasBasicAttack" + name);

            AddGridContent(builder, 0, row, new Thickness(0, 0, 5, 0), content =>
                AddTextBlock(content, firstId, textInit: "•", visibilityBinding: visibility, margin: new Thickness(0, 0, 5, 0)));
            AddGridContent(builder, 1, row, null, content =>
                AddTextBlock(content, firstId + 1, textBinding: "{Binding Path=BasicAttack" + name + "}", textAlignment: TextAlignment.Right, visibilityBinding: visibility));
            AddGridContent(builder, 2, row, LeftGap, content =>
                AddTextBlock(content, firstId + 2, textInit: name, visibilityBinding: visibility, margin: LeftGap));
        }

        /// <summary>
        /// Builds a converter binding string. For example, BooleanBinding("IsMajorHeal") yields
        /// "{Binding Path=IsMajorHeal, Converter=convBooleanToObject,
        /// ConverterParameter={StaticResource CollapsedVisible}}". The parameter names a resource
        /// key, so it must match a resource the layout system can find.
        /// </summary>
        private static string BooleanBinding(string path, string parameter = "CollapsedVisible")
        {
            return "{Binding Path=" + path + ", Converter=convBooleanToObject, ConverterParameter={StaticResource " + parameter + "}}";
        }

        /// <summary>
        /// Wraps the row content in stack content and a horizontal panel. A null visibilityPath
        /// adds no visibility binding at all, whereas any other path is passed through
        /// BooleanBinding with its default parameter.
        /// </summary>
        private static void AddRow(RenderTreeBuilder builder, int id, string visibilityPath, RenderFragment content)
        {
            AddStackContent(builder, null, item => AddHorizontalPanel(item, id, visibilityPath == null ? null : BooleanBinding(visibilityPath), null, content));
        }

        /// <summary>
        /// Uses id for the row and id + 1 to id + 3 for its children, so a caller must leave three
        /// free Ids after each starting Id. Every damage row binds the same AbilityDamage value;
        /// only the visibility flag and the label differ.
        /// </summary>
        private static void AddDamageRow(RenderTreeBuilder builder, int id, string visibilityPath, string label)
        {
            AddRow(builder, id, visibilityPath, row =>
            {
                AddLabel(row, id + 1, label);
                AddValue(row, id + 2, "AbilityDamage", BooleanBinding("AbilityDamageModified", "RedGreenWhite"));
                AddDamageType(row, id + 3);
            });
        }

        /// <summary>
        /// The damage-type text is coloured through the converter with the WhiteGreen parameter,
        /// driven by AbilityDamageTypeModified.
        /// </summary>
        private static void AddDamageType(RenderTreeBuilder builder, int id)
        {
            AddValue(builder, id, "AbilityDamageTypeString", BooleanBinding("AbilityDamageTypeModified", "WhiteGreen"));
        }

        /// <summary>
        /// Labels are bold fixed text. They have no foreground binding, so AddTextBlock colours
        /// them White.
        /// </summary>
        private static void AddLabel(RenderTreeBuilder builder, int id, string text, string visibilityBinding = null)
        {
            AddStackContent(builder, null, content => AddTextBlock(content, id, textInit: text, bold: true, visibilityBinding: visibilityBinding));
        }

        /// <summary>
        /// Wraps path as "{Binding Path=...}". LeftGap is applied twice, as the container's padding
        /// and as the text block's margin.
        /// </summary>
        private static void AddValue(RenderTreeBuilder builder, int id, string path, string foregroundBinding = null)
        {
            AddStackContent(builder, LeftGap, content =>
                AddTextBlock(content, id, textBinding: "{Binding Path=" + path + "}", foregroundBinding: foregroundBinding, margin: LeftGap));
        }

        private static void AddUnit(RenderTreeBuilder builder, int id, string text)
        {
            AddStackContent(builder, LeftGap, content => AddTextBlock(content, id, textInit: text, margin: LeftGap));
        }

        /// <summary>
        /// Unlike AddRow, this always binds visibility, so visibilityPath must not be null.
        /// </summary>
        private static void AddFlagText(RenderTreeBuilder builder, int id, string text, string visibilityPath)
        {
            AddStackContent(builder, null, content => AddTextBlock(content, id, textInit: text, bold: true, visibilityBinding: BooleanBinding(visibilityPath)));
        }

        /// <summary>
        /// Each optional attribute keeps its own fixed sequence number even when it is skipped,
        /// which keeps render-tree diffs aligned between renders. The foreground is set either from
        /// the binding or as White, never both. Id is added on every call.
        /// </summary>
        private static void AddTextBlock(RenderTreeBuilder builder, int id, string textInit = null, string textBinding = null, bool bold = false,
            string foregroundBinding = null, string visibilityBinding = null, Thickness? margin = null, bool textWrap = false, TextAlignment? textAlignment = null)
        {
            builder.OpenComponent<TextBlock>(0);
            if (textInit != null)
                builder.AddAttribute(1, "TextInit", textInit);
            if (textBinding != null)
                builder.AddAttribute(2, "TextBinding", textBinding);
            if (bold)
                builder.AddAttribute(3, "FontWeight", "Bold");
            if (foregroundBinding != null)
                builder.AddAttribute(4, "ForegroundBinding", foregroundBinding);
            else
                builder.AddAttribute(5, "ForegroundColor", White);
            if (textWrap)
                builder.AddAttribute(6, "TextWrap", true);
            if (textAlignment != null)
                builder.AddAttribute(7, "TextAlignment", textAlignment);
            builder.AddAttribute(8, "Id", id);
            if (visibilityBinding != null)
                builder.AddAttribute(9, "VisibilityBinding", visibilityBinding);
            if (margin != null)
                builder.AddAttribute(10, "Margin", margin);
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds a horizontal stack panel. Visibility and margin are added only when supplied, so a
        /// null argument leaves the component's own defaults in place.
        /// </summary>
        private static void AddHorizontalPanel(RenderTreeBuilder builder, int id, string visibilityBinding, Thickness? margin, RenderFragment content)
        {
            builder.OpenComponent<StackPanel>(0);
            builder.AddAttribute(1, "Orientation", Orientation.Horizontal);
            builder.AddAttribute(2, "Id", id);
            if (visibilityBinding != null)
                builder.AddAttribute(3, "VisibilityBinding", visibilityBinding);
            if (margin != null)
                builder.AddAttribute(4, "Margin", margin);
            builder.AddAttribute(5, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// templateAttribute names which attribute receives templateKey, so one helper serves both
        /// the template-key and template-selector forms. The child content is a single
        /// ItemsControlContent placeholder with no attributes.
        /// </summary>
        private static void AddItemsControl(RenderTreeBuilder builder, int id, string itemsSourcePath, string templateAttribute, string templateKey, Thickness? margin)
        {
            builder.OpenComponent<ItemsControlElement<object>>(0);
            builder.AddAttribute(1, "ItemsSourceBinding", "{Binding Path=" + itemsSourcePath + "}");
            builder.AddAttribute(2, templateAttribute, templateKey);
            builder.AddAttribute(3, "Id", id);
            if (margin != null)
                builder.AddAttribute(4, "Margin", margin);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<ItemsControlContent<object>>(0);
                items.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Dock is passed as text ("Top", "Left" or "None") and interpreted by DockPanelContent.
        /// </summary>
        private static void AddDockContent(RenderTreeBuilder builder, string dock, RenderFragment content)
        {
            builder.OpenComponent<DockPanelContent>(0);
            builder.AddAttribute(1, "Dock", dock);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// IsLast is added only when true and Padding only when non-null. When either is absent,
        /// the component keeps its own value.
        /// </summary>
        private static void AddDockContainer(RenderTreeBuilder builder, Thickness? padding, bool isLast, RenderFragment content)
        {
            builder.OpenComponent<DockPanelContainer>(0);
            if (isLast)
                builder.AddAttribute(1, "IsLast", true);
            if (padding != null)
                builder.AddAttribute(2, "Padding", padding);
            builder.AddAttribute(3, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps content for a stack panel. A null padding adds no Padding attribute.
        /// </summary>
        private static void AddStackContent(RenderTreeBuilder builder, Thickness? padding, RenderFragment content)
        {
            builder.OpenComponent<StackPanelContent>(0);
            if (padding != null)
                builder.AddAttribute(1, "Padding", padding);
            builder.AddAttribute(2, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Places content in the grid cell at column and row. Both indexes are zero-based, matching
        /// the definitions built in BuildBasicAttackGrid.
        /// </summary>
        private static void AddGridContent(RenderTreeBuilder builder, int column, int row, Thickness? padding, RenderFragment content)
        {
            builder.OpenComponent<GridContent>(0);
            builder.AddAttribute(1, "Column", column);
            builder.AddAttribute(2, "Row", row);
            if (padding != null)
                builder.AddAttribute(3, "Padding", padding);
            builder.AddAttribute(4, "ChildContent", content);
            builder.CloseComponent();
        }
    }
}
