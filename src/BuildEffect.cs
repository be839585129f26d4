namespace PgBuilder;

public class BuildEffect
{
}
