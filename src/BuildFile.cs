namespace PgBuilder;

public class BuildFile
{
}
