// Stand-in for the maker's game data library: the game's skills, abilities, items, mods and buffs,
// read from the small data file embedded beside this code (data.json).
using System.Text.Json;

namespace PgObjects;

/// <summary>
/// What an attribute is called, and the ability it names, if any. A label with {0} takes the
/// number in its place.
/// </summary>
public class PgAttribute
{
	public string Key { get; set; } = "";
	public string Label { get; set; } = "";
	public bool IsPercent { get; set; }
	/// <summary>The key of the ability the attribute names.</summary>
	public string? Ability { get; set; }
}

/// <summary>
/// An effect is an attribute and a number.
/// </summary>
public class PgEffect
{
	public string Attribute { get; set; } = "";
	public double Value { get; set; }
}

/// <summary>
/// A stat of an ability: its base value, the attributes that add to it and those that scale it
/// in percent.
/// </summary>
public class PgStat
{
	public double Base { get; set; }
	public List<string> Add { get; set; } = new();
	public List<string> Percent { get; set; } = new();
}

public class PgSkill
{
	public string Key { get; set; } = "";
	public string Name { get; set; } = "";
	public string? Parent { get; set; }
}

public class PgSpecialValue
{
	public string Label { get; set; } = "";
	public double Value { get; set; }
	public string Suffix { get; set; } = "";
	public bool IsDisplayed { get; set; } = true;
}

public class PgDoT
{
	public double Damage { get; set; }
	public string DamageType { get; set; } = "";
	public double Duration { get; set; }
}

public class PgBasicAttack
{
	public int Health { get; set; }
	public int Armor { get; set; }
	public int Power { get; set; }
	public int RefreshModifier { get; set; }
}

public class PgAbility
{
	public string Key { get; set; } = "";
	public string Skill { get; set; } = "";
	public string Name { get; set; } = "";
	public string Description { get; set; } = "";
	public int IconId { get; set; }
	public int Level { get; set; }
	/// <summary>Normal, Health or Armor.</summary>
	public string? DamageKind { get; set; }
	public string? DamageType { get; set; }
	public int VulnerableDamage { get; set; }
	public Dictionary<string, PgStat> Stats { get; set; } = new();
	public List<string> Keywords { get; set; } = new();
	public string? Ammo { get; set; }
	public bool IsDelayLoopOnlyUsedInCombat { get; set; }
	public PgBasicAttack? BasicAttack { get; set; }
	public List<PgSpecialValue> SpecialValues { get; set; } = new();
	public List<string> SpecialEffects { get; set; } = new();
	public PgDoT? DoT { get; set; }
}

public class PgItem
{
	public string Key { get; set; } = "";
	public string Name { get; set; } = "";
	public string Slot { get; set; } = "";
	public int Level { get; set; }
	public int Value { get; set; }
	public int IconId { get; set; }
	public string Description { get; set; } = "";
	public List<PgEffect> Effects { get; set; } = new();
	public int EnhancementPoints { get; set; }
}

/// <summary>
/// A mod: of a skill, or generic when Skill is null, for the slots it names, with its tiers.
/// </summary>
public class PgPower
{
	public string Key { get; set; } = "";
	public string? Skill { get; set; }
	public List<string> Slots { get; set; } = new();
	public List<int> IconIds { get; set; } = new();
	public List<List<PgEffect>> Tiers { get; set; } = new();
}

public class PgBuff
{
	public string Key { get; set; } = "";
	public string Name { get; set; } = "";
	public string Description { get; set; } = "";
	public int IconId { get; set; }
	public List<PgEffect> Effects { get; set; } = new();
}

/// <summary>
/// What a level of an element's enhancement gives.
/// </summary>
public class PgEnhancement
{
	public string Element { get; set; } = "";
	public PgEffect PerLevel { get; set; } = new();
}

public class GameData
{
	public List<PgAttribute> Attributes { get; set; } = new();
	public List<PgSkill> Skills { get; set; } = new();
	public List<PgAbility> Abilities { get; set; } = new();
	public List<PgItem> Items { get; set; } = new();
	public List<PgPower> Powers { get; set; } = new();
	public List<PgBuff> Buffs { get; set; } = new();
	public List<PgEnhancement> Enhancements { get; set; } = new();

	public static GameData Current { get; } = Load();

	static GameData Load()
	{
		using var stream = typeof(GameData).Assembly.GetManifestResourceStream("PgObjects.data.json")!;
		return JsonSerializer.Deserialize<GameData>(stream, new JsonSerializerOptions(JsonSerializerDefaults.Web))!;
	}
}
