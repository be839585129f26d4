/*
 * Holds the ability chosen for one slot of an ability bar and exposes every value that the slot's
 * card binds to. None of these values is stored: each one is derived when it is read. Stat values
 * come from Stat(), which takes the calling property's name as the stat key and combines that stat
 * with the window's current Attributes. SetAbility stores the ability and then tells the window.
 * Refresh raises PropertyChanged with a null name, which makes bindings reread every property. The
 * context menus and the list of other effects are rebuilt on every read, from the window's bar
 * skill and effects.
 */
using System.ComponentModel;
using System.Windows.Controls;
using PgObjects;

namespace PgBuilder;

/// <summary>
/// A slot of an ability bar, and all that its ability card shows: the ability's values as the
/// build changes them.
/// </summary>
public class AbilitySlot : INotifyPropertyChanged
{
	readonly MainWindow window;
	/// <summary>
	/// Index of the bar this slot sits on. AbilityContextMenu passes it to window.BarSkill to find
	/// which abilities can be offered.
	/// </summary>
	readonly int bar;

	public AbilitySlot(MainWindow window, int bar) => (this.window, this.bar) = (window, bar);

	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>
	/// A null value means the slot is empty. The internal setter changes the ability without
	/// calling window.AbilitiesChanged, unlike SetAbility.
	/// </summary>
	public PgAbility? Ability { get; internal set; }

	public bool IsEmpty => Ability == null;
	public int IconId => Ability?.IconId ?? 0;
	public string? AbilityName => Ability?.Name;
	public string? AbilityDescription => Ability?.Description;
	public int AbilityMinLevel => Ability?.Level ?? 0;

	/// <summary>
	/// Each of these is recomputed on every read. CallerMemberName makes Stat() look up the stat
	/// stored under this property's own name, so PowerCost reads the stat keyed "PowerCost".
	/// Renaming one of these properties changes which stat it shows.
	/// </summary>
	public StatValue PowerCost => Stat();
	public StatValue ResetTime => Stat();
	public StatValue DelayLoopTime => Stat();
	public bool IsDelayLoopOnlyUsedInCombat => Ability?.IsDelayLoopOnlyUsedInCombat == true;
	public StatValue Range => Stat();
	public StatValue AoE => Stat();
	public StatValue ExtraTaunt => Stat();
	public StatValue TauntFromDamage => Stat();
	public StatValue RageBoost => Stat();
	public StatValue RageMultiplier => Stat();
	public StatValue Accuracy => Stat();

	/// <summary>
	/// Looked up under the key "Damage", like the public stats. Each HasAbility*Damage flag needs
	/// both a damage value and a matching DamageKind, so at most one of them is true.
	/// </summary>
	StatValue Damage => Stat();
	public bool HasAbilityNormalDamage => Damage.HasValue && Ability?.DamageKind == "Normal";
	public bool HasAbilityHealthDamage => Damage.HasValue && Ability?.DamageKind == "Health";
	public bool HasAbilityArmorDamage => Damage.HasValue && Ability?.DamageKind == "Armor";
	public string AbilityDamage => Damage.AsString;
	public bool? AbilityDamageModified => Damage.IsModified;
	public string? AbilityDamageTypeString => Ability?.DamageType;
	/// <summary>Nothing in a build changes a damage type.</summary>
	public bool AbilityDamageTypeModified => false;
	/// <summary>
	/// With no ability, the lifted comparison null &gt; 0 is false.
	/// </summary>
	public bool HasAbilityDamageVulnerable => Ability?.VulnerableDamage > 0;
	public int AbilityDamageVulnerable => Ability?.VulnerableDamage ?? 0;

	/// <summary>
	/// A null Ammo means the ability consumes nothing.
	/// </summary>
	public bool IsConsumingAmmo => Ability?.Ammo != null;
	public string? AmmoName => Ability?.Ammo;

	/// <summary>
	/// Builds a new list of wrappers on every read. With no ability, the list is empty.
	/// </summary>
	public List<SpecialValue> SpecialValueList => Ability?.SpecialValues.Select(value => new SpecialValue(value)).ToList() ?? new();
	public List<string> SpecialEffectList => Ability?.SpecialEffects ?? new();

	/// <summary>
	/// Every keyword flag is false when the slot is empty.
	/// </summary>
	public bool IsNiceAttack => HasKeyword("Nice");
	public bool IsCoreAttack => HasKeyword("Core");
	public bool IsEpicAttack => HasKeyword("Epic");
	public bool IsSignatureDebuff => HasKeyword("SignatureDebuff");
	public bool IsSignatureSupport => HasKeyword("SignatureSupport");
	public bool IsMajorHeal => HasKeyword("MajorHeal");
	public bool IsMinorHeal => HasKeyword("MinorHeal");
	public bool IsSurvivalUtility => HasKeyword("SurvivalUtility");

	/// <summary>
	/// The slot counts as a basic attack only when the ability has BasicAttack data. With no such
	/// data, each restore value is 0, so its Has flag below is false.
	/// </summary>
	public bool IsBasicAttack => Ability?.BasicAttack != null;
	public int BasicAttackRefreshModifier => Ability?.BasicAttack?.RefreshModifier ?? 0;
	public int BasicAttackHealth => Ability?.BasicAttack?.Health ?? 0;
	public int BasicAttackArmor => Ability?.BasicAttack?.Armor ?? 0;
	public int BasicAttackPower => Ability?.BasicAttack?.Power ?? 0;
	public bool HasBasicAttackHealth => BasicAttackHealth > 0;
	public bool HasBasicAttackArmor => BasicAttackArmor > 0;
	public bool HasBasicAttackPower => BasicAttackPower > 0;

	/// <summary>
	/// The damage over time, and the build's effects that name the ability but no stat of it.
	/// </summary>
	public List<object> OtherEffectList
	{
		get
		{
			// Order matters here: the damage-over-time entry, if any, comes first, followed by the
			// matching build effects.
			var list = new List<object>();
			if (Ability == null)
				return list;
			if (Ability.DoT != null)
				list.Add(new OtherEffectDoT(Ability.DoT));
			// Collects every attribute that any of the ability's stats reads, whether added or as
			// a percent. Effects on those attributes already show inside the stat values, so they
			// are skipped here.
			var statAttributes = Ability.Stats.Values.SelectMany(stat => stat.Add.Concat(stat.Percent)).ToHashSet();
			// An effect is kept only when its described ability key equals this ability's Key. An
			// effect that names another ability, or no ability, is dropped.
			foreach (var effect in window.Effects.Where(effect => !statAttributes.Contains(effect.Attribute)))
				if (EffectDescription.Attribute(effect).Ability == Ability.Key)
					list.Add(new OtherEffectSimple(EffectDescription.Of(effect).Description));
			return list;
		}
	}
	/// <summary>
	/// Builds the whole list just to count it.
	/// </summary>
	public bool HasOtherEffects => OtherEffectList.Count > 0;

	/// <summary>
	/// The abilities of the bar's skill; a click puts one in the slot.
	/// </summary>
	public ContextMenu AbilityContextMenu
	{
		get
		{
			// A new menu is built on every read. If BarSkill returns null, the loop sees an empty
			// list and the menu has no items.
			var menu = new ContextMenu();
			foreach (var ability in window.BarSkill(bar)?.Abilities ?? new())
				menu.Items.Add(new MenuItem { Header = ability.Name, Click = () => SetAbility(ability) });
			return menu;
		}
	}

	/// <summary>
	/// Gives the same items as AbilityContextMenu, in a newly built menu.
	/// </summary>
	public ContextMenu SkillContextMenu => AbilityContextMenu;

	public void SetAbility(PgAbility? ability)
	{
		Ability = ability;
		// The ability is set before the window is notified, so the window sees the new ability.
		window.AbilitiesChanged();
	}

	internal void Refresh() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));

	/// <summary>
	/// With no ability, or no stat under that name, StatValue receives a null stat together with
	/// the window's attributes.
	/// </summary>
	StatValue Stat([System.Runtime.CompilerServices.CallerMemberName] string name = "") => new(Ability?.Stats.GetValueOrDefault(name), window.Attributes);

	/// <summary>
	/// Keyword test used by the Is* flags above. It is false when the slot is empty.
	/// </summary>
	bool HasKeyword(string keyword) => Ability?.Keywords.Contains(keyword) == true;
}

/// <summary>
/// Wraps a special value so a template can bind to it and to IsDisplayed.
/// </summary>
public record SpecialValue(PgSpecialValue SpecialValueText)
{
	public bool IsDisplayed => SpecialValueText.IsDisplayed;
}

public record OtherEffectSimple(string Description);

public record OtherEffectDoT(PgDoT DoT)
{
	/// <summary>
	/// A damage-over-time entry is always shown.
	/// </summary>
	public bool IsDisplayed => true;
}
