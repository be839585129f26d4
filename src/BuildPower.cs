using System.ComponentModel;
using PgObjects;

namespace PgBuilder;

/// <summary>
/// A mod in a slot's lists, at its current tier.
/// </summary>
public class BuildPower : INotifyPropertyChanged
{
	int tier;

	public BuildPower(PgPower power) => Power = power;

	public event PropertyChangedEventHandler? PropertyChanged;

	public PgPower Power { get; }

	/// <summary>
	/// The index of the current tier.
	/// </summary>
	public int Tier
	{
		get => tier;
		set
		{
			tier = value;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Name)));
		}
	}

	public List<PgEffect> Effects => Power.Tiers[tier];

	/// <summary>
	/// The current tier's effect text.
	/// </summary>
	public string Name => string.Join(", ", Effects.Select(effect => EffectDescription.Of(effect).Description));

	public List<int> IconList => Power.IconIds;

	public string SkillName => GameData.Current.Skills.Find(skill => skill.Key == Power.Skill)?.Name ?? "Generic";

	/// <summary>
	/// The first of its skill's group in the available list.
	/// </summary>
	public bool IsFirst { get; set; }
}
