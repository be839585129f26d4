// Stand-in for the maker's converter library: the converter that the views name by assembly.
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace Converters;

/// <summary>
/// Picks from the parameter list: false gives item 0, true item 1 and null item 2.
/// </summary>
public class BooleanToObjectConverter : IValueConverter
{
	public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
	{
		int index = value switch { false => 0, true => 1, _ => 2 };
		return parameter is IList list && index < list.Count ? list[index] : null;
	}

	public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
