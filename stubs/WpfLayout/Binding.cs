// Stand-in for the WPF-style layout library's data binding: binding strings read by reflection,
// refreshed on PropertyChanged and CollectionChanged, converters and pages paired with layouts.
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WpfLayout.Blazor;

/// <summary>
/// A binding string, "{Binding Path=A.B, Converter=key, ConverterParameter={StaticResource key}}",
/// read against a source. A null on the way or a missing member gives null, as in WPF.
/// </summary>
public sealed class Binding<T> : IDisposable
{
	readonly FrameworkElement? element;
	readonly object? source;
	readonly string[]? path;
	readonly string? converterKey, parameterKey;
	readonly Action<T> write;
	readonly List<Action> unwatch = new();
	object? lastValue;

	internal Binding(FrameworkElement? element, object? source, string? text, Action<T> write)
	{
		(this.element, this.source, this.write) = (element, source, write);
		if (string.IsNullOrWhiteSpace(text))
			return;
		path = Array.Empty<string>();
		var body = text.Trim().TrimStart('{').TrimEnd('}');
		if (body.StartsWith("Binding"))
			body = body["Binding".Length..];
		foreach (var part in body.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries))
		{
			int equals = part.IndexOf('=');
			var (key, value) = equals < 0 ? ("Path", part) : (part[..equals].Trim(), part[(equals + 1)..].Trim());
			if (key == "Path")
				path = value.Split('.');
			else if (key == "Converter")
				converterKey = value;
			else if (key == "ConverterParameter")
				parameterKey = value.Replace("{StaticResource", "").Trim('{', '}', ' ');
		}
	}

	public static Binding<T> None { get; } = new(null, null, null, _ => { });

	/// <summary>
	/// Writes the source's value to the target, and watches every object on the path.
	/// </summary>
	public void UpdateTarget()
	{
		if (path == null)
			return;
		Unwatch();
		var value = Evaluate(true);
		write(value is T typed ? typed : typeof(T) == typeof(string) && value != null ? (T)(object)value.ToString()! : default!);
		lastValue = value;
	}

	/// <summary>
	/// Writes a value of the target back to the last member of the path.
	/// </summary>
	internal void UpdateSource(object? value)
	{
		if (path is not { Length: > 0 })
			return;
		var owner = source;
		foreach (var name in path[..^1])
			owner = owner?.GetType().GetProperty(name)?.GetValue(owner);
		var property = owner?.GetType().GetProperty(path[^1]);
		if (property?.CanWrite == true)
			property.SetValue(owner, ValueHelper.ChangeType(value, property.PropertyType));
	}

	internal object? Evaluate(bool watch = false)
	{
		if (path == null)
			return null;
		var value = source;
		foreach (var name in path)
		{
			if (value == null)
				return null;
			if (watch && value is INotifyPropertyChanged notifier)
				Watch(notifier, name);
			value = value.GetType().GetProperty(name)?.GetValue(value);
		}
		if (watch && value is INotifyCollectionChanged collection)
		{
			NotifyCollectionChangedEventHandler handler = (_, _) => Changed(true);
			collection.CollectionChanged += handler;
			unwatch.Add(() => collection.CollectionChanged -= handler);
		}
		var context = (object?)element ?? source;
		if (converterKey != null && ResourceTree.FindResource(context, converterKey) is Converter { Instance: { } converter })
		{
			var parameter = parameterKey == null ? null : ResourceTree.FindResource(context, parameterKey);
			value = converter.Convert(value, typeof(T), parameter is CompositeCollection collectionParameter ? collectionParameter.Items : parameter, CultureInfo.CurrentCulture);
		}
		return value;
	}

	void Watch(INotifyPropertyChanged notifier, string name)
	{
		PropertyChangedEventHandler handler = (_, e) =>
		{
			if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
				Changed(false);
		};
		notifier.PropertyChanged += handler;
		unwatch.Add(() => notifier.PropertyChanged -= handler);
	}

	/// <summary>
	/// Refreshes the element when the value changed; a list always, its items may have.
	/// </summary>
	void Changed(bool collectionChanged)
	{
		var oldValue = lastValue;
		UpdateTarget();
		if (collectionChanged || !Equals(oldValue, lastValue) || lastValue is IEnumerable and not string)
			element?.Refresh();
	}

	void Unwatch()
	{
		unwatch.ForEach(action => action());
		unwatch.Clear();
	}

	public void Dispose() => Unwatch();
}

public static class BindingTree
{
	static ILayout? waitingLayout;
	static ILayoutParent? waitingPage;

	/// <summary>
	/// A layout and the page it shows register in either order; the second pairs them.
	/// </summary>
	public static void AddRootLayout(ILayout layout)
	{
		if (waitingPage == null)
			waitingLayout = layout;
		else
			layout.SetParent(waitingPage);
		waitingPage = null;
	}

	/// <summary>
	/// The first page registered is the application's MainWindow.
	/// </summary>
	public static void AddPage(ILayoutParent page)
	{
		if (Application.Current is { MainWindow: null } application)
			application.MainWindow = page;
		if (waitingLayout == null)
			waitingPage = page;
		else
			waitingLayout.SetParent(page);
		waitingLayout = null;
	}

	public static Task<Binding<T>> ParsedBinding<T>(FrameworkElement? element, object? source, string bindingText, Action<T> write, Func<T> read, int id, string name)
		=> Task.FromResult(new Binding<T>(element, source, bindingText, write));

	public static void UpdatePropertyFromSource<T>(Binding<T> binding) => binding.UpdateTarget();
}

/// <summary>
/// Conversions between bound values and what the browser shows.
/// </summary>
public static class ValueHelper
{
	internal static string Px(double value) => value.ToString("0.##", CultureInfo.InvariantCulture) + "px";

	internal static object? ChangeType(object? value, Type type)
	{
		var target = Nullable.GetUnderlyingType(type) ?? type;
		return value == null || target.IsInstanceOfType(value) ? value : Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
	}

	internal static string Css(HorizontalAlignment alignment) => alignment switch
	{
		HorizontalAlignment.Left => "start",
		HorizontalAlignment.Center => "center",
		HorizontalAlignment.Right => "end",
		_ => "stretch",
	};

	internal static string Css(VerticalAlignment alignment) => alignment switch
	{
		VerticalAlignment.Top => "start",
		VerticalAlignment.Center => "center",
		VerticalAlignment.Bottom => "end",
		_ => "stretch",
	};
}
