namespace PgBuilder;

/// <summary>
/// A loaded build file, kept with its text.
/// </summary>
public class BuildFile
{
	public string Name { get; set; } = "";

	public string Text { get; set; } = "";
}
