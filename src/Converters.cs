/*
 * Binding converters that turn view-model values into text, often HTML with bold parts and encoded
 * game text. They work one way only.
 */
using System.Globalization;
using System.Net;
using System.Windows.Data;
using PgBuilder;
using PgObjects;

namespace Converters;

/// <summary>
/// A one-way converter of a T to text.
/// </summary>
public abstract class TextConverter<T> : IValueConverter
{
	/// <summary>
	/// A value that is not a T, null included, converts to null, so the target shows nothing.
	/// </summary>
	public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value is T typed ? Convert(typed) : null;

	public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();

	protected abstract string? Convert(T value);

	/// <summary>
	/// Game text is encoded before it enters markup, so characters such as &lt; and &amp; show as
	/// themselves.
	/// </summary>
	protected static string Html(string text) => WebUtility.HtmlEncode(text);
}

/// <summary>
/// An icon id to its image; all icons share one blank placeholder.
/// </summary>
public class IdToImageSourceConverter : TextConverter<int>
{
	/// <summary>
	/// Id 0 means no icon and gives null. Id 42, for example, gives "icon.png?id=42".
	/// </summary>
	protected override string? Convert(int id) => id == 0 ? null : $"icon.png?id={id}";
}

public class SpecialValueTextToTextConverter : TextConverter<PgSpecialValue>
{
	/// <summary>
	/// The label and suffix are HTML-encoded. The number is formatted by StatValue.Format and
	/// wrapped in bold together with the suffix.
	/// </summary>
	protected override string Convert(PgSpecialValue value) => $"{Html(value.Label)} <b>{StatValue.Format(value.Value)}{Html(value.Suffix)}</b>";
}

public class OtherEffectDoTToTextConverter : TextConverter<OtherEffectDoT>
{
	protected override string Convert(OtherEffectDoT effect)
		=> $"<b>{StatValue.Format(effect.DoT.Damage)}</b> {Html(effect.DoT.DamageType)} damage over <b>{StatValue.Format(effect.DoT.Duration)}</b> seconds";
}

public class BasicAttackToTextConverter : TextConverter<int>
{
	/// <summary>
	/// A modifier of 50, for example, gives "Each hit restores, at &lt;b&gt;50%&lt;/b&gt;:".
	/// </summary>
	protected override string Convert(int refreshModifier) => $"Each hit restores, at <b>{refreshModifier}%</b>:";
}

public class EnhancementPointsToTextConverter : TextConverter<int>
{
	protected override string Convert(int points) => $"Enhancements ({points} points used)";
}
