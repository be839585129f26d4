namespace PgBuilder;

public class AbilitySlot
{
}
