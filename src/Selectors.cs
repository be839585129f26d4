/*
 * Template selectors that return a template key based on the bound item. Each one tests the item's
 * type and one flag, and returns a second key for anything else, null included.
 */
using System.Windows;
using System.Windows.Controls;
using PgBuilder;

namespace Selectors;

public class SkillTemplateSelector : DataTemplateSelector
{
	/// <summary>
	/// Anything that is not a subskill, including a non-BuildSkill or null, gets "SkillTemplate".
	/// </summary>
	public override string SelectTemplate(object? item, FrameworkElement container) => item is BuildSkill { IsSubskill: true } ? "SubskillTemplate" : "SkillTemplate";
}

public class AbilitySmallTemplateSelector : DataTemplateSelector
{
	/// <summary>
	/// Only a filled AbilitySlot gets the normal view. An empty slot, null or any other object gets
	/// the empty view.
	/// </summary>
	public override string SelectTemplate(object? item, FrameworkElement container) => item is AbilitySlot { IsEmpty: false } ? "AbilitySmallViewNormalTemplate" : "AbilitySmallViewEmptyTemplate";
}

public class AbilityLargeTemplateSelector : DataTemplateSelector
{
	/// <summary>
	/// Same test as the small view: only a filled slot gets the normal large template.
	/// </summary>
	public override string SelectTemplate(object? item, FrameworkElement container) => item is AbilitySlot { IsEmpty: false } ? "AbilityLargeViewNormalTemplate" : "AbilityLargeViewEmptyTemplate";
}

public class OtherEffectTemplateSelector : DataTemplateSelector
{
	/// <summary>
	/// Any item that is not a damage-over-time entry, OtherEffectSimple included, gets the simple
	/// template.
	/// </summary>
	public override string SelectTemplate(object? item, FrameworkElement container) => item is OtherEffectDoT ? "OtherEffectDoTTemplate" : "OtherEffectSimpleTemplate";
}

public class ItemNameTemplateSelector : DataTemplateSelector
{
	/// <summary>
	/// A non-GearItem or null also gets the no-item template.
	/// </summary>
	public override string SelectTemplate(object? item, FrameworkElement container) => item is GearItem { IsNoItem: false } ? "ItemNameTemplate" : "ItemNameNoItemTemplate";
}

/// <summary>
/// The first mod of each skill's group shows the skill's name.
/// </summary>
public class PowerTemplateSelector : DataTemplateSelector
{
	public override string SelectTemplate(object? item, FrameworkElement container) => item is BuildPower { IsFirst: true } ? "PowerFirstTemplate" : "PowerTemplate";
}
