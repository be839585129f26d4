namespace PgBuilder;

public class BuildSkill
{
}
