using PgObjects;

namespace PgBuilder;

public class BuildSkill
{
	BuildSkill(PgSkill skill) => Skill = skill;

	public PgSkill Skill { get; }

	public string Name => Skill.Name;

	public bool IsSubskill => Skill.Parent != null;

	/// <summary>
	/// The skill's abilities in data order.
	/// </summary>
	public List<PgAbility> Abilities => GameData.Current.Abilities.Where(ability => ability.Skill == Skill.Key).ToList();

	/// <summary>
	/// Every skill, each subskill right after its parent.
	/// </summary>
	public static List<BuildSkill> All()
	{
		var skills = GameData.Current.Skills;
		return skills.Where(skill => skill.Parent == null)
			.SelectMany(skill => skills.Where(subskill => subskill.Parent == skill.Key).Prepend(skill))
			.Select(skill => new BuildSkill(skill)).ToList();
	}
}
