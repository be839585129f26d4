using System.Globalization;
using PgObjects;

namespace PgBuilder;

/// <summary>
/// A stat of an ability as the build changes it: (base + the adds) × (1 + the percents / 100).
/// IsModified is null when unchanged, true when raised and false when lowered.
/// </summary>
public class StatValue
{
	public StatValue(PgStat? stat, IReadOnlyDictionary<string, double> attributes)
	{
		if (stat == null)
			return;
		HasValue = true;
		Value = (stat.Base + stat.Add.Sum(attributes.GetValueOrDefault)) * (1 + stat.Percent.Sum(attributes.GetValueOrDefault) / 100);
		IsModified = Value == stat.Base ? null : Value > stat.Base;
	}

	public bool HasValue { get; }

	public double Value { get; }

	public bool? IsModified { get; }

	public string AsString => Format(Value);

	public string AsStringPercent => AsString + "%";

	public static string Format(double value) => value.ToString("0.##", CultureInfo.InvariantCulture);
}
