/*
 * Declares AbilityPlay, a public class with no members, state or behavior.
 */
namespace PgBuilder;

public class AbilityPlay
{
}
